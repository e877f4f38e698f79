// The inventory's items (souls, parts, schematics), the runes, the resources that kills and chests drop and the Cave's
// chest, built in code the way the engine's loader builds them from the game's data assets and prefab files.
using System.Collections.Generic;
using UnityEngine;
using Valrarel;
using Valrarel.Data;
using Valrarel.Events;
using Valrarel.Handle;
using Valrarel.Pool;
using Valrarel.Tools;
using Plugins.Physics;
using Priterix.Inventory;
using Priterix.LevelGeneration;
using Priterix.Loot;
using Priterix.Objects;
using Priterix.Player;
using Priterix.Rune;
using Priterix.Utilities;
using Priterix.Workshop;

namespace Priterix.Boot
{
	public partial class BootScene
	{
		#region Items
		// Each item asset's GUID, as its asset file keeps it: the save names the inventory's items by it.
		public const string kSoulGUID = "5d0f7a3e-52c1-4a4e-9c1e-1f6e0b2a7c01";
		public const string kCommonPartGUID = "5d0f7a3e-52c1-4a4e-9c1e-1f6e0b2a7c02";
		public const string kRarePartGUID = "5d0f7a3e-52c1-4a4e-9c1e-1f6e0b2a7c03";
		public const string kEpicPartGUID = "5d0f7a3e-52c1-4a4e-9c1e-1f6e0b2a7c04";
		public static readonly string[] kSchematicGUIDs = { "5d0f7a3e-52c1-4a4e-9c1e-1f6e0b2a7c11", "5d0f7a3e-52c1-4a4e-9c1e-1f6e0b2a7c12" };

		// What the loot data hands out besides the health globe: the soul and the parts, two schematics whose upgrade costs are
		// the item table's rows 1 and 2 (002_Priterix/data/items.csv), each an item lying where it was dropped until a player
		// takes it with the interaction key, and a rune for each character that has runes (the father, Kevin and Linda), which a
		// player takes by walking over it. All are thrown along the health globe's arc. The items are listed in an asset collection of the managers, so
		// that a saved inventory finds them again.
		private LootStaticDataContainer ItemData(LootStaticDataContainer loot)
		{
			Transform parent = loot.transform;
			PrefabHandle arc = Get<PrefabHandle>(loot, "health_globe_throw_handle_");
			List<IdentifiableAsset> items = new List<IdentifiableAsset>();
			string[] handles = { "soul_inventory_asset_", "common_part_inventory_asset", "rare_part_inventory_asset", "epic_part_inventory_asset" };
			string[] names = { "Soul", "Common part", "Rare part", "Epic part" };
			string[] guids = { kSoulGUID, kCommonPartGUID, kRarePartGUID, kEpicPartGUID };
			for (int i = 0; i < handles.Length; ++i)
			{
				items.Add(Item(parent, Get<InventoryItemHandle>(loot, handles[i]), names[i], guids[i]));
			}
			List<SchematicInventoryItemAsset> schematics = new List<SchematicInventoryItemAsset>();
			string[] schematic_names = { "Ring of Regeneration", "Ring of Alteration" };
			// The item each schematic gives a character who wears it, reading its values from the same row.
			GameObject[] rings = { Prefab(parent, "Ring of Regeneration item"), Prefab(parent, "Ring of Alteration item") };
			Fill(rings[0].AddComponent<RingOfRegenerationItemComponent>(), "healthGlobeMultiplierStat", HealthGlobeDropRate());
			rings[1].AddComponent<RingOfAlterationItemComponent>();
			for (int i = 0; i < schematic_names.Length; ++i)
			{
				SchematicInventoryItemAsset schematic = FillAssets(Fill(ScriptableObject.CreateInstance<SchematicInventoryItemAsset>(), "item_row_", i + 1));
				Fill(schematic, "description_", "A schematic of the workshop.");
				rings[i].AddComponent<PooledObjectComponent>();
				Fill(rings[i].GetComponent<EquippableItemBase>(), "itemRow", i + 1);
				Fill(schematic, "item_prefab_handle_", PooledHandle(rings[i]));
				schematics.Add(Item(parent, schematic, schematic_names[i], kSchematicGUIDs[i]));
			}
			items.AddRange(schematics);
			Fill(loot, "schematic_inventory_prefab_handle_", schematics);
			loot.item_CSV_asset = Fill(ScriptableObject.CreateInstance<CSVAsset>(), "csv_file_asset_", DataFile("items.csv"));
			foreach (string throw_handle in new[] { "soul_throw_handle_", "schematic_throw_handle_", "common_part_throw_handle_", "rare_part_throw_handle_", "rune_throw_handle_" })
			{
				Fill(loot, throw_handle, arc);
			}
			Fill(loot, "rune_handles_", new List<RunePrefabHandleAsset> { RuneHandle(parent, PlayerCharacterEnum.FATHER, RuneTypeEnum.JohnPrimaryAttackPushback),
				RuneHandle(parent, PlayerCharacterEnum.FATHER, RuneTypeEnum.JohnShieldSlamFire),
				RuneHandle(parent, PlayerCharacterEnum.SON_02, RuneTypeEnum.KevinFONPushback), RuneHandle(parent, PlayerCharacterEnum.DAUGHTER_01, RuneTypeEnum.LindaPrimaryAttackPushBack) });
			GameObject collection = new GameObject("Item assets");
			collection.transform.SetParent(parent);
			Fill(collection.AddComponent<IdentifiableAssetCollectionComponent>(), "assets_", items);
			return loot;
		}

		// The factor of the health globes' drop chance, which the Ring of Regeneration takes to nothing while it is worn.
		private SimpleStatAsset health_globe_drop_rate_;

		private SimpleStatAsset HealthGlobeDropRate()
		{
			if (health_globe_drop_rate_ == null)
			{
				health_globe_drop_rate_ = Fill(ScriptableObject.CreateInstance<SimpleStatAsset>(), "value_", StatNodeReference.CreateConstMode(1f));
			}
			return health_globe_drop_rate_;
		}

		// An item asset with its name, GUID and prefab: the item lying in a level, whose interactible (on once it has landed)
		// puts it in the inventory and gives it back to the pool.
		private T Item<T>(Transform parent, T handle, string name, string guid) where T : InventoryItemHandle
		{
			handle.name = name;
			Fill(Fill(handle, "display_name_", name), "guid_", guid);
			GameObject prefab = Prefab(parent, name);
			prefab.AddComponent<PooledObjectComponent>();
			// A schematic's is the workshop's pickup, which tells what was found on the screen and in the session's end.
			SchematicInventoryItemAsset schematic = handle as SchematicInventoryItemAsset;
			InventoryItemComponent item = schematic != null ? Fill(prefab.AddComponent<SchematicInventoryItemComponent>(), "schematicInventoryAsset", schematic)
				: Fill(prefab.AddComponent<LootInventoryItemComponent>(), "animators_", new List<Animator>());
			Fill(item, "sprite_renderer_", prefab.AddComponent<SpriteRenderer>());
			GameObject interactible_object = new GameObject("Interactible");
			interactible_object.transform.SetParent(prefab.transform, false);
			CircleCollider2D trigger = interactible_object.AddComponent<CircleCollider2D>();
			trigger.isTrigger = true;
			Get<ValrarelEvent>(interactible_object.AddComponent<InGameInteractibleComponent>(), "on_interact_").AddTarget(new ValrarelEventTarget(item, "OnInteract_EventHandler"));
			Fill(Fill(Fill(item, "in_game_interactible_", interactible_object), "trigger_", trigger), "objects_to_disable_", new GameObject[0]);
			handle.Initialize(prefab, true);
			return handle;
		}

		// A rune of a character, open from the start: the rune lying in the level, slotted into the rune manager of the player
		// who walks over it.
		private RunePrefabHandleAsset RuneHandle(Transform parent, PlayerCharacterEnum character, RuneTypeEnum type)
		{
			GameObject prefab = Prefab(parent, type.ToString());
			prefab.AddComponent<PooledObjectComponent>();
			prefab.AddComponent<CircleCollider2D>().isTrigger = true;
			RuneComponentBase rune = prefab.AddComponent<RuneComponentBase>();
			Get<ValrarelEvent>(prefab.AddComponent<TriggerComponent>(), "on_enter_").AddTarget(new ValrarelEventTarget(rune, "TriggerComponent_OnEnter"));
			RunePrefabHandleAsset handle = ScriptableObject.CreateInstance<RunePrefabHandleAsset>();
			handle.name = prefab.name;
			handle.character_ = character;
			handle.rune_type_ = type;
			handle.name_ = type.ToString();
			handle.rune_stat_requirement = StatNodeReference.CreateConstMode(1f);
			handle.Initialize(prefab, true);
			return handle;
		}

		// What a dropper hands out: one resource at the given chance, picked by the weights of souls (4), common parts (3),
		// rare parts (2) and schematics (1).
		private static List<LootDropParametersChance> ResourceDrops(float chance)
		{
			LootDropParameterAsset resources = Fill(ScriptableObject.CreateInstance<LootDropParameterAsset>(), "drop_chances_", new List<LootTypeDropProbabilityPair> {
				new LootTypeDropProbabilityPair(LootTypeEnum.Soul, StatNodeReference.CreateConstMode(4f)), new LootTypeDropProbabilityPair(LootTypeEnum.CommonPart, StatNodeReference.CreateConstMode(3f)),
				new LootTypeDropProbabilityPair(LootTypeEnum.RarePart, StatNodeReference.CreateConstMode(2f)), new LootTypeDropProbabilityPair(LootTypeEnum.PassiveItem, StatNodeReference.CreateConstMode(1f)) });
			resources.name = "Resources";
			return new List<LootDropParametersChance> { new LootDropParametersChance { pPair1 = resources, pPair2 = StatNodeReference.CreateConstMode(chance) } };
		}

		// The Cave's chest: a prefab loader in the room puts it in, beside the players' start, when the level starts. A player
		// at it opens it with the interaction key, once: its clip opens it and drops a schematic, two common parts, a rare part,
		// a rune and a divine relic that no player holds yet. Its room's discovery tells it to mark itself on the minimap,
		// which the game does only for a chest that needs a soul to open, not this one.
		private PrefabHandle CaveChest(Transform room, Transform parent)
		{
			GameObject prefab = Prefab(parent, "Cave chest");
			PooledObjectComponent pooled = prefab.AddComponent<PooledObjectComponent>();
			prefab.AddComponent<SpriteRenderer>();
			Animator animator = prefab.AddComponent<Animator>();
			AnimatorOverrideController clips = new AnimatorOverrideController();
			clips["Idle"] = EventClip("Idle", 0.5f);
			clips["Open"] = EventClip("Open", 0.5f, "DropLoot");
			animator.runtimeAnimatorController = clips;
			ChestComponent chest = prefab.AddComponent<ChestComponent>();
			pooled.pOnCreated.AddTarget(new ValrarelEventTarget(chest, "OnCreated_EventHandler"));
			Get<ValrarelEvent>(pooled, "on_acquired_").AddTarget(new ValrarelEventTarget(chest, "OnAcquired_EventHandler"));
			MinimapIndicator(pooled, chest, "SetMinimapIndicator");
			List<LootDropParametersChance> drops = new List<LootDropParametersChance>();
			foreach (LootTypeEnum type in new[] { LootTypeEnum.PassiveItem, LootTypeEnum.CommonPart, LootTypeEnum.CommonPart, LootTypeEnum.RarePart, LootTypeEnum.Rune, LootTypeEnum.DivineRelic })
			{
				LootDropParameterAsset drop = Fill(ScriptableObject.CreateInstance<LootDropParameterAsset>(), "drop_chances_", new List<LootTypeDropProbabilityPair> { new LootTypeDropProbabilityPair(type, StatNodeReference.CreateConstMode(1f)) });
				drops.Add(new LootDropParametersChance { pPair1 = drop, pPair2 = StatNodeReference.CreateConstMode(1f) });
			}
			LootDropperComponent dropper = Fill(prefab.AddComponent<LootDropperComponent>(), "drop_paramters_chance_", drops);
			GameObject interactible_object = new GameObject("Interactible");
			interactible_object.transform.SetParent(prefab.transform, false);
			interactible_object.AddComponent<CircleCollider2D>().isTrigger = true;
			InGameInteractibleComponent interactible = interactible_object.AddComponent<InGameInteractibleComponent>();
			Get<ValrarelEvent>(interactible, "on_interact_").AddTarget(new ValrarelEventTarget(chest, "Open_EventHandler"));
			Fill(Fill(chest, "interactible_component_", interactible), "m_lootContainerComponent", dropper);

			GameObject loader = new GameObject("Chest");
			loader.transform.SetParent(room);
			loader.transform.localPosition = Architect.LocationToPosition(2, 4);
			PrefabLoaderComponent chest_loader = Fill(loader.AddComponent<PrefabLoaderComponent>(), "initialize_mode_", ActivationModeEnum.AtStart);
			PrefabHandle chest_handle = PooledHandle(prefab);
			Fill(Fill(chest_loader, "prefabs_handle_", new List<IdentifiableAsset> { chest_handle }), "load_points_", new List<Transform>());
			return chest_handle;
		}

		// A secret in the Cave's start room, a blank sprite: a soul sacrifice made while it is on the screen reveals it, and
		// it gives its reward there, a chest like the room's.
		private void CaveSecret(Transform room, PrefabHandle chest)
		{
			GameObject secret = new GameObject("Secret");
			secret.transform.SetParent(room);
			secret.transform.localPosition = Architect.LocationToPosition(6, 6);
			secret.AddComponent<SpriteRenderer>().sprite = BlankSprite(32);
			secret.AddComponent<SecretComponent>().secretReward = chest;
		}
		#endregion
	}
}
