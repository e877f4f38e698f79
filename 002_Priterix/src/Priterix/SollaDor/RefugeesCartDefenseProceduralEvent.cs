/*
 * A procedural narrative event that, once activated, adds an extra quest room to a generated level
 * and attaches an in-game cutscene to it. When the cutscene finishes, the event locks that room's
 * doors and moves from Finding to Saving. Activation happens in DormantNotifyCreatingMatrix. Room
 * placement happens in NotifyCreatingMatrix, which also registers callbacks: one stores the room's
 * tile container id once the matrix structure exists, and one clears splats once the rooms exist.
 * The cutscene's finish callback then uses that stored id to fetch the doors. state_ is persisted,
 * and the level busy flag set here is released when the cutscene finishes or when the level
 * unloads.
 */
using UnityEngine;
using System.Collections.Generic;
using Valrarel;
using Valrarel.Utilities;
using Valrarel.Data;
using Valrarel.Handle;
using Valrarel.UI;
using Valrarel.Events;
using Priterix;
using Priterix.Enemy;
using Priterix.Player;
using Priterix.King;
using Priterix.LevelGeneration;
using Priterix.Utilities;
using Priterix.UI;
using Priterix.LevelGeneration.Smith;
using Priterix.LevelGeneration.Copenhagen;
using Priterix.LevelGeneration.KeyMaker;
using Priterix.Narrative;
using Geo = Priterix.LevelGeneration.Geometry;

namespace Priterix.SollaDor
{
	public class RefugeesCartDefenseProceduralEvent : ProceduralEventBase
	{
		#region Inspector
		/// <summary>
		/// Chance rolled by CheckChance when deciding whether the dormant event activates.
		/// </summary>
		[SerializeField]
		private StatNodeReference active_chance_;
		/// <summary>
		/// Persisted through MementoField and hidden in the inspector; Loaded reassigns the
		/// restored value.
		/// </summary>
		[MementoField]
		[SerializeField, HideInInspector]
		RefugeesCartDefenseEventStateEnum state_;
		[SerializeField]
		private RoomGeneratorAsset quest_room_;
		[SerializeField]
		private SequenceAsset player_wait_sequence_;
		[SerializeField]
		private SequenceAsset sequence_;
		/// <summary>
		/// Handed to the cutscene loader as the replacement object; ReplacementCallback expects it
		/// to carry a RefugeesDefenseReplacement component.
		/// </summary>
		[SerializeField]
		private PrefabHandle replacemet_prefab_;
		[SerializeField]
		private PrefabHandle masher_goblin_;
		[SerializeField]
		private PrefabHandle archer_goblin_;
		[SerializeField]
		private TagPointAsset cutscene_spawning_tag_;
		[SerializeField]
		private PrefabHandle spawnArea;
		#endregion
		#region Members
		private EnemySpawnAreaComponent spawnComp_;
		/// <summary>
		/// Filled only by the cutscene finish callback, so CloseDoors and OpenDoors must not run
		/// before it.
		/// </summary>
		private List<DoorComponentBase> doors_;
		/// <summary>
		/// Tile container id of the quest room, converted from its dynamic GUID when the matrix
		/// structure is created.
		/// </summary>
		private int room_id_;
		#endregion
		#region Properties
		/// <summary>
		/// Set in Awake, so it points at the last instance that awoke.
		/// </summary>
		public static RefugeesCartDefenseProceduralEvent sSingleton { get; private set; }
		public RefugeesCartDefenseEventStateEnum pState { get { return state_; } }
		#endregion
		#region Virtual Overrides
		public override string GetName()
		{
			return "OLDRefugeesCartDefense";
		}

		private string GetRoomOwnerText()
		{
			// Used as the room owner tag; with state_ Finding this yields
			// "OLDRefugeesCartDefense:Finding".
			return GetName() + ":" + state_;
		}
		#endregion
		#region Unity Messages
		protected void Awake()
		{
			sSingleton = this;
		}
		#endregion
		#region Component Messages
		#region Creation
		public override void Created()
		{
			base.Created();
			// A new event starts in Finding, the only state in which NotifyCreatingMatrix places
			// the quest room.
			SetState(RefugeesCartDefenseEventStateEnum.Finding);
		}
		#endregion
		#region Loading
		protected override void Unloading()
		{
		}
		protected override void Loaded()
		{
			SetState(state_);
		}
		#endregion
		#endregion
		#region Public
		public override void NotifyCreatingMatrix(
			LevelDesignParameters level_design_parameters,
			Priterix.LevelGeneration.ScenePackage scene_package,
			LevelDesigner level_designer)
		{
			int current;
			// The checks short-circuit in order: the level must carry the NarrativeEvent label,
			// one additional room must be available, and the level must not be marked busy.
			if (ProceduralNarrativeUtility.CheckLevelLabel(this, level_design_parameters, LevelLabelEnum.NarrativeEvent, "AppearingCheck") &&
				ProceduralNarrativeUtility.CheckAdditionalRoom(this, level_design_parameters, 1, out current, "AppearingCheck") &&
				ProceduralNarrativeUtility.CheckLevelNotBusy(this, "AppearingCheck"))
			{
				// Once in Saving, no further room is placed unless a player death resets the state
				// to Finding.
				if (state_ == RefugeesCartDefenseEventStateEnum.Finding)
				{
					// The busy flag is keyed by this event's GUID and is cleared either in the
					// finish callback or in NotifyUnloadingLevel.
					ProfileDataComponent.sSingleton.SetLevelBusyState(pHandle.pGUID, true);
					level_design_parameters.pProceduralParameters.AdditionalRoomUsed(1);

					// The returned dynamic GUID is captured by the callbacks below to find this
					// room later.
					string cutscene_room_dynamic_guid = level_design_parameters.pProceduralParameters.pStructure.pRooms.AddRoom(
						quest_room_,
						true,
						new RoomPlacementOptionParameters[] {
							new RoomPlacementOptionParameters( -1, new RangeValue( 0.4f, 0.6f ), true ),
						},
						GetRoomOwnerText());
					// The cutscene waits for the player to enter a 6.8 radius at offset (13.73,
					// -2.55), closes the room doors and reveals the room.
					CinematicUtility.AddIngameCutsceneLoaderToLevel(
						level_design_parameters,
						LayoutChoosePriority.High,
						InGameCutsceneLoaderData.CreateData(
							player_wait_sequence_,
							sequence_,
							replacemet_prefab_,
							player_trigger_radius: 6.8f,
							player_trigger_offset: new Vector2(13.73f, -2.55f),
							doors_action: InGameCutsceneLoaderData.TileContainerDoorAction.CloseDoors,
							reveal_room: true,
							on_started: null,
							on_finished: ingame_cutscene_loader =>
							{
								// Doors are fetched here rather than at room creation because they
								// depend on room_id_, which the structure callback sets.
								KeyMakerMatrixPassPublicData keyMakerMatrixPassPublicData = (KeyMakerMatrixPassPublicData)Matrix.sSinglton.pPublicDataBase.GetItem("KeyMakerMatrixPass");
								doors_ = keyMakerMatrixPassPublicData.GetDoors(room_id_);
								CloseDoors();
								// Written directly instead of through SetState; the busy flag is
								// released right after, so in Saving this event no longer holds
								// it.
								state_ = RefugeesCartDefenseEventStateEnum.Saving;
								ProfileDataComponent.sSingleton.SetLevelBusyState(pHandle.pGUID, false);
							},
							on_replaced: ReplacementCallback),
						InGameCutsceneLoaderComponent.StartMode.WaitForPlayer,
						tile_container_finder:
							() => { return Matrix.sSinglton.FindTileContainerByDynamicGUID(cutscene_room_dynamic_guid); },
						spawning_tag: cutscene_spawning_tag_);
					level_design_parameters.OnMatrixStructureCreated += ( MatrixStructure structure ) =>
						{
							// Must run before the cutscene finishes, since the finish callback
							// reads room_id_.
							room_id_ = structure.TileContainerDynamicGUIDToTileContainerID( cutscene_room_dynamic_guid );
						};

					level_design_parameters.OnMatrixRoomsCreated += () => {
						// Waits until rooms exist, because RemoveSplats looks the room up by GUID.
						RemoveSplats( cutscene_room_dynamic_guid );
					};
				}
			}
		}

		public override void NotifyUnloadingLevel(SceneExitModeEnum exit_mode)
		{
			// removing the busy state of the current level if this event still holds it
			if (state_ == RefugeesCartDefenseEventStateEnum.Finding || 
				state_ == RefugeesCartDefenseEventStateEnum.Saving)
			{
				var pid = ProfileDataComponent.sSingleton.pLevelBusyResponsibleGUID;
				// Clears the flag only when this event is the one recorded as responsible, leaving
				// a flag set by anything else untouched; Unload runs either way.
				if (pid == pHandle.pGUID)
				{
					ProfileDataComponent.sSingleton.SetLevelBusyState(pHandle.pGUID, false);
				}
			}
			Unload();
		}

		public override void NotifyPlayerDied()
		{
			// A death during Saving returns to Finding so the next generated level places the room
			// again; a death in any other state changes nothing.
			if (state_ == RefugeesCartDefenseEventStateEnum.Saving)
			{
				SetState(RefugeesCartDefenseEventStateEnum.Finding);
			}
		}
		#endregion
		#region Dormant
		public override void DormantNotifyCreatingMatrix(
			LevelDesignParameters level_design_parameters,
			Priterix.LevelGeneration.ScenePackage scene_package,
			LevelDesigner level_designer)
		{
			// Because && short-circuits, the chance is rolled only when the parallel count check
			// with 0 and the no-saved-data check both pass.
			if (ProceduralNarrativeUtility.CheckParallelCount(this, 0, "ActivationCheck") &&
				ProceduralNarrativeUtility.CheckDataNotExists(this, "ActivationCheck") &&
				ProceduralNarrativeUtility.CheckChance(this, active_chance_.GetValue(), "ActivationCheck"))
			{
				ProceduralNarrativeUtility.Activate(this);
			}
		}
		#endregion
		#region Internal
		public void SetState(RefugeesCartDefenseEventStateEnum state)
		{
			// Only assigns the field; it has no side effects.
			state_ = state;
		}

		public void CloseDoors()
		{
			// Each door is locked first and then closed with false passed to CloseDoor.
			for (int i = 0; i < doors_.Count; i++)
			{
				doors_[i].SetLock(true);
				doors_[i].CloseDoor(false);
			}
		}

		public void OpenDoors()
		{
			for (int i = 0; i < doors_.Count; i++)
			{
				// Only unlocks; doors are not opened here.
				doors_[i].SetLock(false);
			}
		}
		#endregion
		#region Private
		private void ReplacementCallback(InGameCutsceneLoaderComponent ingame_cutscene_loader, GameObject replacement)
		{
			// Spawns one masher and one archer per archer position, parents each to its anchor and
			// clears pDarkCorpseSpawner; with 3 archer positions this gives 4 enemies.
			RefugeesDefenseReplacement refugees = replacement.GetComponent<RefugeesDefenseReplacement>();
			GameObject masher = masher_goblin_.AcquireInstance(false);
			masher.transform.position = refugees.pMasherPosition.position;
			masher.transform.SetParent(refugees.pMasherPosition);
			masher.GetComponent<EnemyBase>().pDarkCorpseSpawner = null;
			for (int i = 0; i < refugees.pArcherPosition.Length; i++)
			{
				GameObject archer = archer_goblin_.AcquireInstance(false);
				archer.transform.position = refugees.pArcherPosition[i].position;
				archer.transform.SetParent(refugees.pArcherPosition[i]);
				archer.GetComponent<EnemyBase>().pDarkCorpseSpawner = null;
			}
		}

		private void RemoveSplats( string room_guid )
		{
			// Finds the room component by dynamic GUID and turns its splats off through Architect.
			var room_component = Matrix.sSinglton.FindTileContainerByDynamicGUID( room_guid );
			Architect.SetRoomSplatState( room_component, false  );
		}
		#endregion
	}
}
