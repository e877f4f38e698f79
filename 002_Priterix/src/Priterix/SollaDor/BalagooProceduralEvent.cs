/*
 * Runs the Balagoo narrative event. When every appearing check passes and the state is Finding, it
 * adds a quest branch with a cutscene room at each end and marks the level busy. The first
 * cutscene moves the state to Following and starts a footprint chase along the claimed rooms,
 * preparing enemy spawn areas along the way. The second cutscene moves the state to NestFound, and
 * picking up the egg item then moves it to EggFound and unloads. The matrix callbacks share
 * first_room_id_, second_room_id_ and claimed_rooms_ with ReplacementCallback, so the room ids
 * must be set before the rooms are collected.
 */
namespace Priterix.SollaDor {
	using System.Collections.Generic;

	using UnityEngine;

	using Valrarel.Data;
	using Valrarel.Utilities;
	
	using Priterix.GameManager;
	using Priterix.King;
	using Priterix.Inventory;
	using Priterix.LevelGeneration;
	using Priterix.LevelGeneration.Copenhagen;
	using Priterix.LevelGeneration.KeyMaker;
	using Priterix.LevelGeneration.Smith;
	using Priterix.Morta;
	using Priterix.Narrative;
	using Priterix.UI;
	using Priterix.Utilities;
	
	public class BalagooProceduralEvent : ProceduralEventBase {

		[SerializeField]
		private List<MortaPlacesEnum> valid_chapters_;
		[SerializeField]
		private float ambush_chance_ = 0.66f;
		[SerializeField]
		private StatNodeReference active_chance_;
		[SerializeField]
		private BalagooEventStateEnum state_;
		[SerializeField]
		private int quest_branch_room_count_;
		[SerializeField]
		private SequenceAsset finding_wait_player_sequence_;
		[SerializeField]
		private SequenceAsset finding_sequence_;
		[SerializeField]
		private SequenceAsset found_wait_player_sequence_;
		[SerializeField]
		private SequenceAsset found_sequence_;
		[SerializeField]
		private SequenceAsset in_home_sequence_;
		[SerializeField]
		private RoomGeneratorAsset first_cutscene_room_;
		[SerializeField]
		private RoomGeneratorAsset second_cutscene_room_;
		[SerializeField]
		private Valrarel.Handle.PrefabHandle foot_print_replacement_prefab_;
		[SerializeField]
		private Valrarel.Handle.PrefabHandle nest_replacemet_prefab_;
		[SerializeField]
		private InventoryItemHandle egg_inventory_item_;
		[SerializeField]
		private TagPointAsset cutscene_spawning_tag_;
		[SerializeField]
		private List<MortaPlaceEnemyPatternAssetPair> enemy_pattern_;
		private int first_room_id_;
		private int second_room_id_;
		private List<RoomComponent> claimed_rooms_;
		private BalagooFootprintManager footprint_manager_;

		/// <summary>
		/// Returns the spawn patterns of the first pair in enemy_pattern_ whose place matches the
		/// given one.
		/// </summary>
		private EnemySpawnPattern[] GetEnemyPatterns(MortaPlacesEnum place) {
			return enemy_pattern_.Find((MortaPlaceEnemyPatternAssetPair pair) => {
				return pair.pPair1 == place;
			}).pPair2;
		}

		public override string GetName() { return "Balagoo"; }
		/// <summary>
		/// Tags the rooms this event adds with its name and current state. The rooms are only added
		/// while the state is Finding, so the text reads "Balagoo:Finding".
		/// </summary>
		private string GetRoomOwnerText() { return GetName() + ":" + state_; }

		#region Events
		/// <summary>
		/// On first creation the egg listener is registered and the chase starts at Finding.
		/// </summary>
		public override void Created() {
			base.Created();
			InventoryComponent.sSingleton.RegisterOnChange(egg_inventory_item_.pGUID, OnEggItemStateChanged);
			SetState(BalagooEventStateEnum.Finding);
		}
		protected override void Unloading() {
			ProceduralNarrativeUtility.CreateProceduralNarrativeSaveRecord(pHandle.pGUID);
		}
		/// <summary>
		/// Registers the same egg listener that Created registers, so egg pickups are still
		/// observed after a load.
		/// </summary>
		protected override void Loaded() {
			InventoryComponent.sSingleton.RegisterOnChange(egg_inventory_item_.pGUID, OnEggItemStateChanged);
		}
		/// <summary>
		/// Only an Added change while the state is NestFound counts. It reports the egg, shows it
		/// on screen for 4 seconds, moves to EggFound and unloads the event; removals and pickups
		/// in any other state are ignored.
		/// </summary>
		private void OnEggItemStateChanged(InventoryComponent inventory, InventoryItemStateChangeEnum change, InventoryItemHandle item) {
			if (state_ == BalagooEventStateEnum.NestFound) {
				if (change == InventoryItemStateChangeEnum.Added) {
					GameManagerComponent.sSingleton.AddEventReport(new Priterix.CameraManager.ReportItemData(egg_inventory_item_.pReportSprite, "You found a " + egg_inventory_item_.pDisplayName));
					ScreenTextHUDComponent.sSingleton.ShowText(egg_inventory_item_.pDisplayName + " found", string.Empty, egg_inventory_item_.pSprite, 4f);
					SetState(BalagooEventStateEnum.EggFound);
					Unload();
				}
			}
		}

		public override void NotifyCreatingMatrix(LevelDesignParameters level_design_parameters, ScenePackage scene_package, LevelDesigner level_designer) {
			// The two cutscene rooms are charged against the level's additional-room budget, both
			// in the check and in AdditionalRoomUsed.
			int branch_count_for_level = 2;
			int dynamic_rooms_remaining;
			if (ProceduralNarrativeUtility.CheckChapter(this, level_design_parameters, valid_chapters_, "AppearingCheck") &&
				ProceduralNarrativeUtility.CheckLevelLabel(this, level_design_parameters, LevelLabelEnum.NarrativeEvent, "AppearingCheck") &&
				ProceduralNarrativeUtility.CheckAdditionalRoom(this, level_design_parameters, branch_count_for_level, out dynamic_rooms_remaining, "AppearingCheck") &&
				ProceduralNarrativeUtility.CheckLevelNotBusy(this, "AppearingCheck") && state_ == BalagooEventStateEnum.Finding) {
				// Marks the level busy under this event's GUID. The first cutscene's end callback
				// releases it, and so does NotifyUnloadingLevel if this event still holds it.
				ProfileDataComponent.sSingleton.SetLevelBusyState(pHandle.pGUID, true);
				level_design_parameters.pProceduralParameters.AdditionalRoomUsed(branch_count_for_level);
				claimed_rooms_ = new List<RoomComponent>();
				// The room-count range has the same value at both ends, so the branch always asks
				// for exactly quest_branch_room_count_ rooms.
				int quest_brunch = level_design_parameters.pProceduralParameters.pStructure.AddBranch(new BranchParameters(-1, new Valrarel.RangeValue(0.3f, 0.7f), new Valrarel.RangeValue(quest_branch_room_count_, quest_branch_room_count_)));
				// Both cutscene rooms go on the quest branch: the first with placement range 0 to
				// 0 and the second with 1 to 1, the two ends of the same range.
				string first_room_dynamic_guid = level_design_parameters.pProceduralParameters.pStructure.pRooms.AddRoom(first_cutscene_room_, false, new RoomPlacementOptionParameters[] { new RoomPlacementOptionParameters(quest_brunch, new Valrarel.RangeValue(0.0f, 0.0f), false) }, GetRoomOwnerText());
				string second_room_dynamic_guid = level_design_parameters.pProceduralParameters.pStructure.pRooms.AddRoom(second_cutscene_room_, false, new RoomPlacementOptionParameters[] { new RoomPlacementOptionParameters(quest_brunch, new Valrarel.RangeValue(1.0f, 1.0f), false) }, GetRoomOwnerText());

				// The first cutscene shows the footprint replacement prefab. Its replacement
				// callback starts the chase, and when the cutscene ends the state becomes
				// Following and the busy flag is released.
				CinematicUtility.AddIngameCutsceneLoaderToLevel(level_design_parameters, LayoutChoosePriority.High,
					InGameCutsceneLoaderData.CreateData(finding_wait_player_sequence_, finding_sequence_,
						foot_print_replacement_prefab_, 7.0f, new Vector2(-5f, 0f), InGameCutsceneLoaderData.TileContainerDoorAction.CloseDoors, true, null,
						delegate(InGameCutsceneLoaderComponent ingame_loader) {
							SetState(BalagooEventStateEnum.Following);
							ProfileDataComponent.sSingleton.SetLevelBusyState(pHandle.pGUID, false);
						},
						delegate(InGameCutsceneLoaderComponent ingame_loader, UnityEngine.GameObject replacement) {
							ReplacementCallback(ingame_loader, replacement);
						}), InGameCutsceneLoaderComponent.StartMode.WaitForPlayer,
					() => { return Matrix.sSinglton.FindTileContainerByDynamicGUID(first_room_dynamic_guid); },
					cutscene_spawning_tag_);

				// The second cutscene calls SecondCutsceneStartCallback when it starts and sets
				// NestFound when it ends. It relies on footprint_manager_, which only the first
				// cutscene's replacement callback assigns.
				CinematicUtility.AddIngameCutsceneLoaderToLevel(level_design_parameters, LayoutChoosePriority.High,
					InGameCutsceneLoaderData.CreateData(found_wait_player_sequence_, found_sequence_,
						nest_replacemet_prefab_, 10.35f, Vector2.zero, InGameCutsceneLoaderData.TileContainerDoorAction.CloseDoors, true,
						SecondCutsceneStartCallback,
						(InGameCutsceneLoaderComponent ingame_loader) => {
							SetState(BalagooEventStateEnum.NestFound);
						}, null),
					InGameCutsceneLoaderComponent.StartMode.WaitForPlayer,
					() => { return Matrix.sSinglton.FindTileContainerByDynamicGUID(second_room_dynamic_guid); },
					cutscene_spawning_tag_);

				// Converts both dynamic GUIDs to container ids once the structure exists. It then
				// walks the main path from the first room until the next id is -1, adding Smith
				// data to each container.
				level_design_parameters.OnMatrixStructureCreated += delegate(MatrixStructure structure) {
					first_room_id_ = structure.TileContainerDynamicGUIDToTileContainerID(first_room_dynamic_guid);
					second_room_id_ = structure.TileContainerDynamicGUIDToTileContainerID(second_room_dynamic_guid);

					int current_id = first_room_id_;
					do {
						structure.GetTileContainerDataCollection(current_id).AddData(SmithTileContainerData.CreateData(false));
						current_id = structure.GetNextMainPathTileContainerID(current_id);
					} while (current_id != -1);
				};
				// Repeats the same main-path walk over the generated matrix, so claimed_rooms_
				// holds the RoomComponents in path order, starting with the first cutscene room.
				// It reads first_room_id_, which only the structure handler sets.
				level_design_parameters.OnMatrixGenerated += delegate() {
					MatrixStructure structure = Matrix.sSinglton.pStructure;
					int current_id = first_room_id_;
					do {
						RoomComponent room_component = Matrix.sSinglton.FindTileContainerByID(current_id);
						claimed_rooms_.Add(room_component);
						current_id = structure.GetNextMainPathTileContainerID(current_id);
					} while (current_id != -1);
				};
				// Turns off splats in both cutscene rooms once the room objects exist.
				level_design_parameters.OnMatrixRoomsCreated += delegate() {
					RemoveSplats(first_room_dynamic_guid);
					RemoveSplats(second_room_dynamic_guid);
				};
			}
		}
		
		/// <summary>
		/// Releases the busy flag only when this event holds it, then resets to Finding and
		/// unloads. A level left in the middle of the chase therefore starts over from Finding.
		/// </summary>
		public override void NotifyUnloadingLevel(SceneExitModeEnum exit_mode) {
			if (ProfileDataComponent.sSingleton.pLevelBusyResponsibleGUID == pHandle.pGUID)
				ProfileDataComponent.sSingleton.SetLevelBusyState(pHandle.pGUID, false);
			SetState(BalagooEventStateEnum.Finding);
			Unload();
		}
		/// <summary>
		/// Dying during the chase, or after the nest is found but before the egg is taken, sends
		/// the event back to Finding.
		/// </summary>
		public override void NotifyPlayerDied() {
			if (state_ == BalagooEventStateEnum.Following || state_ == BalagooEventStateEnum.NestFound) {
				SetState(BalagooEventStateEnum.Finding);
			}
		}
		public override void NotifyGettingActiveObjectives(List<string> active_objectives) {
			if (state_ == BalagooEventStateEnum.Following)
				active_objectives.Add("Follow the mysterious bird-like creature before she dissapear");
		}
		/// <summary>
		/// While dormant, the event activates only in a valid chapter, with a parallel count of 0,
		/// on a NarrativeEvent level, and after a chance roll against active_chance_.
		/// </summary>
		public override void DormantNotifyCreatingMatrix(LevelDesignParameters level_design_parameters, ScenePackage scene_package, LevelDesigner level_designer) {
			if (ProceduralNarrativeUtility.CheckChapter(this, level_design_parameters, valid_chapters_, "ActivationCheck") &&
				ProceduralNarrativeUtility.CheckParallelCount(this, 0, "ActivationCheck") &&
				ProceduralNarrativeUtility.CheckLevelLabel(this, level_design_parameters, LevelLabelEnum.NarrativeEvent, "ActivationCheck") &&
				ProceduralNarrativeUtility.CheckChance(this, active_chance_.GetValue(), "ActivationCheck")) {
				ProceduralNarrativeUtility.Activate(this);
			}
		}
		#endregion

		private void SetState(BalagooEventStateEnum state) {
			state_ = state;
		}

		/// <summary>
		/// Finds the door into the second cutscene room from its source container through the
		/// KeyMaker public data. It then gives the claimed rooms, the room's centre and that door
		/// to the footprint manager on the replacement object.
		/// </summary>
		private void ReplacementCallback(InGameCutsceneLoaderComponent ingame_cutscene_loader, UnityEngine.GameObject replacement) {
			RoomComponent room = Matrix.sSinglton.FindTileContainerByID(second_room_id_);
			KeyMakerMatrixPassPublicData keymaker_ppd = Matrix.sSinglton.pPublicDataBase.GetItem("KeyMakerMatrixPass") as KeyMakerMatrixPassPublicData;
			PathTypeEnum path_type;
			int source_id = Matrix.sSinglton.pStructure.GetTileContainerSourceID(room.pTileContainerID, out path_type);
			DoorComponentBase door = keymaker_ppd.GetDoor(room.pTileContainerID, source_id);

			UnityEngine.Vector2 center = Architect.LocationToPosition(room.pArea.center);
			footprint_manager_ = replacement.GetComponent<BalagooFootprintManager>();
			footprint_manager_.BeginChase(claimed_rooms_, center, door);

			// Skips the first and last rooms of the main-path walk; with 5 claimed rooms, only
			// indices 1, 2 and 3 get spawn areas prepared.
			for (int tile_container_index = 1; tile_container_index < claimed_rooms_.Count - 1; tile_container_index++) {
				var spawn_areas = claimed_rooms_[tile_container_index].GetComponentsInChildren<EnemySpawnAreaComponent>();
				if (spawn_areas != null) {
					for (int spawn_area_index = 0; spawn_area_index < spawn_areas.Length; spawn_area_index++) {
						// Each spawn area rolls its own ambush against ambush_chance_ and draws a
						// random pattern for the active floor's place. The ambush only applies if
						// that pattern is marked pUsedForAmbush.
						bool ambush = RandomUtility.TryChance(ambush_chance_);
						EnemySpawnPattern pattern = RandomUtility.GetRandomItem(GetEnemyPatterns(GameManagerComponent.sSingleton.pActiveFloorData.pPlace));
						spawn_areas[spawn_area_index].Prepare(pattern, ambush && pattern.pUsedForAmbush);
					}
				}
			}
		}

		/// <summary>
		/// Relies on footprint_manager_ having been set by ReplacementCallback in the first
		/// cutscene.
		/// </summary>
		private void SecondCutsceneStartCallback(InGameCutsceneLoaderComponent ingame_cutscene_loader) {
			footprint_manager_.ReachedSecondCutscene();
		}
		/// <summary>
		/// Looks up the room by its dynamic GUID and switches its splats off.
		/// </summary>
		private void RemoveSplats(string room_guid) {
			RoomComponent room = Matrix.sSinglton.FindTileContainerByDynamicGUID(room_guid);
			Architect.SetRoomSplatState(room, false);
		}
	}
}
