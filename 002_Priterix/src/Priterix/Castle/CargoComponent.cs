/*
 * The game's shared cargo: one scene component holding the prefabs, assets, tags, sprites and
 * materials that code everywhere needs without a scene reference of its own (level generation
 * prefabs, camera and cutscene prefabs, status VFX, the player characters' prefabs, enemy corpse
 * sprites, tutorial pages, occlusion materials...).
 */
using System.Collections.Generic;
using UnityEngine;
using Valrarel.Handle;
using Priterix.Enemy;
using Priterix.LevelGeneration;
using Priterix.LevelGeneration.Copenhagen;
using Priterix.Objects;
using Priterix.Player;
using Priterix.UI;
using Priterix.Utilities;

namespace Priterix.Castle
{
	/// <summary>
	/// Each getter hands out the serialized reference unchanged, and nothing here clones or
	/// validates it. The lookups index their arrays directly, so a missing entry fails at the call.
	/// </summary>
	public class CargoComponent : MonoBehaviour
	{
		#region Fields

		// Level generation
		[SerializeField] private PrefabHandle matrix_prefab_handle_;
		/// <summary>
		/// Exposed as-is through the matching p...PrefabHandle properties below, like the other
		/// prefab handles.
		/// </summary>
		[SerializeField] private PrefabHandle tile_prefab_handle_;
		[SerializeField] private PrefabHandle box_physic_prefab_handle_;
		[SerializeField] private PrefabHandle circle_physic_prefab_handle_;
		[SerializeField] private PrefabHandle sprite_object_prefab_handle_;
		[SerializeField] private PrefabHandle occlusion_layer_prefab_;
		[SerializeField] private PrefabHandle line_renderer_prefab_handle_;
		[SerializeField] private RoomGeneratorAsset item_tile_container_generator_asset_;
		[SerializeField] private TileContainerTagAsset players_tile_container_tag_asset_;
		[SerializeField] private TagPointAsset item_room_spawning_tag_;
		[SerializeField] private TagPointAsset start_door_spawning_tag_;
		[SerializeField] private TagPointAsset finish_door_spawning_tag_;
		[SerializeField] private TagPointAsset cutscene_spawning_tag_;

		// Cameras and cutscenes
		[SerializeField] private PrefabHandle camera_handle_prefab_;
		[SerializeField] private PrefabHandle transition_camera_prefab_;
		[SerializeField] private PrefabHandle mimic_camera_prefab_;
		[SerializeField] private PrefabHandle black_camera_prefab_;
		[SerializeField] private PrefabHandle mimic_manor_handle_prefab_;
		[SerializeField] private PrefabHandle ingame_cutscene_loader_prefab_handle_;

		// Characters and effects
		/// <summary>
		/// The playable characters' prefabs, indexed by PlayerCharacterEnum (FATHER = 0 ... COUSIN = 5).
		/// </summary>
		[SerializeField] private PrefabHandle[] player_prefab_handles_;
		/// <summary>
		/// Searched in order by GetEnemyCorpseSprite. When an enemy kind is listed twice, the first
		/// pair wins.
		/// </summary>
		[SerializeField] private List<EnemyEnumSpritePair> enemy_corpse_sprites_;
		[SerializeField] private PrefabHandle enemy_spawn_effect_;
		[SerializeField] private PrefabHandle poison_vfx_prefab_handle_;
		[SerializeField] private PrefabHandle stun_vfx_prefab_handle_;
		[SerializeField] private PrefabHandle fire_vfx_prefab_handle_;
		/// <summary>
		/// GetOcclusionMaterial picks between these two. Occluder gets the first, and every other
		/// mode gets the second.
		/// </summary>
		[SerializeField] private Material occluder_material_;
		[SerializeField] private Material occludee_material_;

		// Menus and lore
		[SerializeField] private List<PlayableCharacterUpgradeData> playable_character_upgrades_;
		[SerializeField] private LoreFictionAsset[] lore_fiction_assets_;
		/// <summary>
		/// The tutorial window's pages, one list for gamepad and one for keyboard, of the same length.
		/// </summary>
		[SerializeField] private Sprite[] gamepad_tutorial_pages_;
		[SerializeField] private Sprite[] keyboard_tutorial_pages_;

		#endregion

		#region Properties

		/// <summary>
		/// Set in Awake and null before any CargoComponent has woken. If several exist, the last
		/// one to run Awake is the one kept.
		/// </summary>
		public static CargoComponent sSingleton { get; private set; }

		public PrefabHandle pMatrixPrefabHandle { get { return matrix_prefab_handle_; } }
		public PrefabHandle pTilePrefabHandle { get { return tile_prefab_handle_; } }
		public PrefabHandle pBoxPhysicPrefabHandle { get { return box_physic_prefab_handle_; } }
		public PrefabHandle pCirclePhysicPrefabHandle { get { return circle_physic_prefab_handle_; } }
		public PrefabHandle pSpriteObjectPrefabHandle { get { return sprite_object_prefab_handle_; } }
		public PrefabHandle pOcclusionLayerPrefab { get { return occlusion_layer_prefab_; } }
		public PrefabHandle pLineRendererPrefabHandle { get { return line_renderer_prefab_handle_; } }
		public RoomGeneratorAsset pItemTileContainerGeneratorAsset { get { return item_tile_container_generator_asset_; } }
		public TileContainerTagAsset pPlayersTileContainerTagAsset { get { return players_tile_container_tag_asset_; } }
		public TagPointAsset pItemRoomSpawningTag { get { return item_room_spawning_tag_; } }
		public TagPointAsset pStartDoorSpawningTag { get { return start_door_spawning_tag_; } }
		public TagPointAsset pFinishDoorSpawningTag { get { return finish_door_spawning_tag_; } }
		public TagPointAsset pCutsceneSpawningTag { get { return cutscene_spawning_tag_; } }

		public PrefabHandle pCameraHandlePrefab { get { return camera_handle_prefab_; } }
		public PrefabHandle pTransitionCameraPrefab { get { return transition_camera_prefab_; } }
		public PrefabHandle pMimicCameraPrefab { get { return mimic_camera_prefab_; } }
		public PrefabHandle pBlackCameraPrefab { get { return black_camera_prefab_; } }
		public PrefabHandle pMimicManorHandlePrefab { get { return mimic_manor_handle_prefab_; } }
		public PrefabHandle pIngameCutsceneLoaderPrefabHandle { get { return ingame_cutscene_loader_prefab_handle_; } }

		public PrefabHandle pEnemySpawnEffect { get { return enemy_spawn_effect_; } }
		public PrefabHandle pPoisonVFXPrefabHandle { get { return poison_vfx_prefab_handle_; } }
		public PrefabHandle pStunVFXPrefabHandle { get { return stun_vfx_prefab_handle_; } }
		public PrefabHandle pFireVFXPrefabHandle { get { return fire_vfx_prefab_handle_; } }

		public List<PlayableCharacterUpgradeData> pPlayableCharacterUpgrades { get { return playable_character_upgrades_; } }
		public LoreFictionAsset[] pLoreFictionAssets { get { return lore_fiction_assets_; } }
		/// <summary>
		/// Counted from the gamepad pages only. GetTutorialPage then indexes either array with
		/// 0..count-1, so the keyboard array must be at least this long.
		/// </summary>
		public int pTutorialPageCount { get { return gamepad_tutorial_pages_.Length; } }

		#endregion

		#region Methods

		private void Awake()
		{
			// Registers this instance as the shared cargo that code without a scene reference goes
			// through.
			sSingleton = this;
		}

		/// <summary>
		/// A new instance of the character's prefab.
		/// </summary>
		public GameObject CreatePlayerInstance(PlayerCharacterEnum player_character)
		{
			// The enum value is used directly as the array index. For example, FATHER (0) reads
			// entry 0. A value outside the array throws IndexOutOfRangeException.
			return player_prefab_handles_[(int)player_character].AcquireInstance(false);
		}

		/// <summary>
		/// The sprite left on the ground by a dead enemy of that kind; null when none is set.
		/// </summary>
		public Sprite GetEnemyCorpseSprite(EnemyCharacterEnum enemy_character)
		{
			// Linear scan over the list. The cost grows with its length, which is fine for a
			// handful of enemy kinds.
			for (int i = 0; i < enemy_corpse_sprites_.Count; i++)
			{
				if (enemy_corpse_sprites_[i].pPair1 == enemy_character)
				{
					return enemy_corpse_sprites_[i].pPair2;
				}
			}
			// Reached when no pair names this enemy kind, so callers must handle a null sprite.
			return null;
		}

		public Material GetOcclusionMaterial(OcclusionMode mode)
		{
			// Any mode other than Occluder falls through to the occludee material.
			return mode == OcclusionMode.Occluder ? occluder_material_ : occludee_material_;
		}

		public Sprite GetTutorialPage(bool for_gamepad, int page)
		{
			// No bounds check is made. A page below 0 or at or past the array length throws
			// IndexOutOfRangeException.
			return for_gamepad ? gamepad_tutorial_pages_[page] : keyboard_tutorial_pages_[page];
		}

		#endregion
	}
}
