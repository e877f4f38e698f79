/*
 * Runs a multi-stage wolf cub quest as a procedural event, with progress kept in state_ and in
 * memento fields. While dormant, it activates on a chance roll. Once active, level creation adds a
 * cutscene room where the cub is found, PlaySavingCutscene stages the rescue, and day-to-night
 * passes at home play sequences that move on to a plant-collecting quest, then a wood-collecting
 * quest, then QuestDone. Each quest item is placed in a level after a random countdown of levels,
 * and inventory callbacks registered by SetState count the items as they are collected. Home and
 * level busy flags on ProfileDataComponent are claimed and released under this event's GUID; these
 * are the same flags checked before the cutscene room is added.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Valrarel;
using Valrarel.Data;
using Valrarel.Handle;
using Priterix.GameManager;
using Priterix.Home;
using Priterix.Inventory;
using Priterix.LevelGeneration;
using Priterix.LevelGeneration.Copenhagen;
using Priterix.Narrative;
using Priterix.Utilities;
using Priterix.Player;
using Valrarel.Spawn;
using Priterix.UI;
using Priterix.Morta;
using Priterix.King;
using Priterix.LevelGeneration.KeyMaker;
using Priterix.CameraManager;

namespace Priterix.SollaDor
{
	public class PetFindingProceduralEvent : ProceduralEventBase
	{
		/// <summary>
		/// Stat value passed to CheckChance as the activation roll in DormantNotifyCreatingMatrix.
		/// </summary>
		[SerializeField] private Valrarel.Data.StatNodeReference active_chance_;
		[SerializeField][HideInInspector][MementoField] private PetFindingEventStateEnum state_;
		[SerializeField] private RangeValue item_target_level_range_;
		/// <summary>
		/// Countdown of level creations before the next quest item is placed. -1 means no countdown
		/// has been rolled yet, which makes RegisterItems roll one and reset item_obtain_count_.
		/// </summary>
		[SerializeField][MementoField] private int item_target_level_ = -1;
		/// <summary>
		/// Number of owned items from the current quest set. It also serves as the index of the
		/// next item that PlaceItem puts into a level.
		/// </summary>
		[SerializeField][MementoField] private int item_obtain_count_;
		[SerializeField] private RoomGeneratorAsset in_level_cutscene_room_;
		[SerializeField] private PrefabHandle saving_cutscene_loader_;
		[SerializeField] private SequenceAsset in_game_find_player_wait_sequence_;
		[SerializeField] private SequenceAsset in_game_save_player_wait_sequence_;
		[SerializeField] private SequenceAsset in_game_find_sequence_;
		[SerializeField] public SequenceAsset in_game_saving_sequence_;
		[SerializeField] private SequenceAsset in_home_sick_quest_set_sequence_;
		[SerializeField] private SequenceAsset in_home_nest_quest_set_sequence_;
		[SerializeField] private SequenceAsset in_home_quest_done_sequence_;
		[SerializeField] private SequenceAsset wolf_home_sick_idle_;
		[SerializeField] private PrefabHandle first_replacemet_prefab_;
		[SerializeField] private PrefabHandle second_replacement_prefabe_;
		[SerializeField] private InventoryItemHandle[] plants_inventory_items_;
		[SerializeField] private InventoryItemHandle[] woods_inventory_items_;
		/// <summary>
		/// ID of the cutscene room, filled in by the OnMatrixStructureCreated handler. It is read
		/// to find the room's doors and to parent the saving cutscene, and it is not a memento
		/// field.
		/// </summary>
		private int room_id_;
		/// <summary>
		/// Doors of the cutscene room, filled in when the find cutscene ends; this stays null
		/// before that.
		/// </summary>
		private List<DoorComponentBase> doors_;

		// Report UI
		[SerializeField] public Sprite wolf_cub_report_sprite_;

		// Data
		[MementoField] private bool is_wolf_sick_;

		// Field
		[SerializeField] private WavesDataAsset waves_data_;
		[SerializeField] private Priterix.LevelGeneration.Copenhagen.TagPointAsset cutscene_spawning_tag_ = null;
		/// <summary>
		/// Assigned in Awake, so it refers to the most recently awakened instance.
		/// </summary>
		public static PetFindingProceduralEvent sSingleton {
			get;
			private set;
		}
		public PetFindingEventStateEnum pState {
			get {
				return state_;
			}
		}
		public WavesDataAsset pWavesData { 
			get {
				return waves_data_;
			}
		}
		protected void Awake() {
			sSingleton = this;
		}
		public override string GetName() {
			return "OLDPetFinding";
		}
		/// <summary>
		/// Owner tag for rooms this event adds, for example "OLDPetFinding:InHomeSickQuestSet". It
		/// captures the state at call time, so rooms added in different stages carry different
		/// owner names.
		/// </summary>
		string GetRoomOwnerName() {
			return GetName() + ":" + state_;
		}


		//This method is to init default value or setting
		public override void Created() {
			// A new event waits for a level that can host the find cutscene; InLevelFinding
			// registers no inventory callbacks.
			base.Created();
			SetState(PetFindingEventStateEnum.InLevelFinding);
			is_wolf_sick_ = false;
		}
		//This method will been called when component been load
		protected override void Unloading() {
			// Writes the save record for this event's GUID; the base class Unload calls this
			// before SollaDorComponent drops the event.
			ProceduralNarrativeUtility.CreateProceduralNarrativeSaveRecord(pHandle.pGUID);
		}
		//This method will been called when component load come back
		protected override void Loaded() {
			// Re-applies the restored state so a quest state registers its inventory callbacks
			// again. Because item_target_level_ is restored from the memento, RegisterItems only
			// rerolls it if it was -1.
			SetState(state_);
		}
		// This method is regitstered when player done some quest item find than update the quest
		void OnInventoryItemStateChanged(InventoryComponent inventory, InventoryItemStateChangeEnum change, InventoryItemHandle item) {
			string target_item_guid_ = item.pGUID;
			// Recounts the owned items of the active set from scratch on every add: the added item
			// counts through its GUID match, and any other item counts if the inventory holds at
			// least one. Example: with three plants and item_obtain_count_ at 1, adding plants[1]
			// while holding plants[0] gives 2, so the count rises and a new countdown is rolled;
			// reaching 3 moves to AllPlantsFound.
			if (state_ == PetFindingEventStateEnum.InHomeSickQuestSet && change == InventoryItemStateChangeEnum.Added) {
				int cur_obtained_count_ = 0;
				for (int i = 0; i < plants_inventory_items_.Length; ++i) {
					if (target_item_guid_ == plants_inventory_items_[i].pGUID) { //( We Found New one )
						GameManagerComponent.sSingleton.AddEventReport(new ReportItemData(plants_inventory_items_[i].pSprite, "You found " + plants_inventory_items_[i].pDisplayName));
						ScreenTextHUDComponent.sSingleton.ShowText("Quest Item Found", plants_inventory_items_[i].pDisplayName, plants_inventory_items_[i].pSprite, 4f);
						++cur_obtained_count_;
					} else if (inventory.GetItemCount(plants_inventory_items_[i]) > 0) { //( Item Obtained )
						++cur_obtained_count_;
					}
				}

				// New Item Obtained
				if (cur_obtained_count_ > item_obtain_count_) {
					// Only a rise in the count rerolls the countdown, so adding an item that was
					// already counted changes nothing here.
					item_obtain_count_ = cur_obtained_count_;
					item_target_level_ = item_target_level_range_.GetRandomInt();
				}
				// All Item Obtained
				if (cur_obtained_count_ >= plants_inventory_items_.Length) {
					SetState(PetFindingEventStateEnum.AllPlantsFound);	
				}
			}

			// Same counting as above, for the wood set. These items share one fixed report text
			// instead of each item's display name.
			if (state_ == PetFindingEventStateEnum.InHomeNestQuestSet && change == InventoryItemStateChangeEnum.Added) {
				int cur_obtained_count_ = 0;
				for (int i = 0; i < woods_inventory_items_.Length; ++i) {
					if (target_item_guid_ == woods_inventory_items_[i].pGUID) { //( We Found New one )
						GameManagerComponent.sSingleton.AddEventReport(new ReportItemData(woods_inventory_items_[i].pSprite, "You found wood and nails"));
						ScreenTextHUDComponent.sSingleton.ShowText("Quest Item Found", "Wood and Nails", woods_inventory_items_[i].pSprite, 4f);
						++cur_obtained_count_;
					} else if (inventory.GetItemCount(woods_inventory_items_[i]) > 0) { //( Item Obtained )
						++cur_obtained_count_;
					}
				}

				// New Item Obtained
				if (cur_obtained_count_ > item_obtain_count_) {
					item_obtain_count_ = cur_obtained_count_;
					item_target_level_ = item_target_level_range_.GetRandomInt();
				}
				// All Item Obtained
				if (cur_obtained_count_ >= woods_inventory_items_.Length) {
					SetState(PetFindingEventStateEnum.AllWoodFound);
				}
			}
		}
		/// <summary>
		/// On DayToNight in a finished stage, plays that stage's home sequence. The state only
		/// advances inside the sequence's callback, which then requests the pass on to Morning and
		/// releases the home busy flag.
		/// </summary>
		public override void NotifyBeforeHomeDayPassStateSet (DayPassSequenceStateEnum state) {
			// Get State
			if (state_ == PetFindingEventStateEnum.InLevelPetFound && state == DayPassSequenceStateEnum.DayToNight) {
				CinematicUtility.StartSequenceAtHome(in_home_sick_quest_set_sequence_, null, delegate (SequenceComponent sequence) {
					// Set to -1 before SetState so that RegisterItems rolls a fresh countdown and
					// zeroes item_obtain_count_ for the new item set.
					item_target_level_ = -1;
					SetState(PetFindingEventStateEnum.InHomeSickQuestSet);
					GameFlowInterface.Scenes.Home.RequestDayPass(DayPassSequenceStateEnum.Morning);
					ProfileDataComponent.sSingleton.SetHomeBusyState(pHandle.pGUID, false);
				});
			} else if (state_ == PetFindingEventStateEnum.AllPlantsFound && state == DayPassSequenceStateEnum.DayToNight) {
				CinematicUtility.StartSequenceAtHome(in_home_nest_quest_set_sequence_, null, delegate (SequenceComponent sequence1) {
					ProfileDataComponent.sSingleton.AddXPDirect(PlayerCharacterEnum.ALL, 400);
					// Same reset as the sick stage, here so the wood set starts counting from
					// zero.
					item_target_level_ = -1;
					SetState(PetFindingEventStateEnum.InHomeNestQuestSet);
					// The cub stops being sick once the plant stage is done, which ends the
					// morning idle sequence below.
					is_wolf_sick_ = false;
					GameFlowInterface.Scenes.Home.RequestDayPass(DayPassSequenceStateEnum.Morning);
					ProfileDataComponent.sSingleton.SetHomeBusyState(pHandle.pGUID, false);
				});
			} else if (state_ == PetFindingEventStateEnum.AllWoodFound && state == DayPassSequenceStateEnum.DayToNight) {
				CinematicUtility.StartSequenceAtHome(in_home_quest_done_sequence_, GameManagerComponent.sSingleton.GetLastSelectedPlayersEntityEnum(), delegate (SequenceComponent sequence2) {
					ProfileDataComponent.sSingleton.AddXPDirect(PlayerCharacterEnum.ALL, 400);
					SetState(PetFindingEventStateEnum.QuestDone);
					GameFlowInterface.Scenes.Home.RequestDayPass(DayPassSequenceStateEnum.Morning);
					ProfileDataComponent.sSingleton.SetHomeBusyState(pHandle.pGUID, false);
				});
			}

			// Runs on every Morning pass while the cub is sick, independent of the stage branches
			// above.
			if (is_wolf_sick_ && state == DayPassSequenceStateEnum.Morning) {
				CinematicUtility.StartSequence(wolf_home_sick_idle_, false);
			}
		}
		public override void NotifyBeforeHomeStartScreenStateSet (StartScreenStateEnum state) {
			// Start-screen mornings get the same sick idle sequence as day-pass mornings.
			if (is_wolf_sick_ && state == StartScreenStateEnum.Morning) {
				CinematicUtility.StartSequence(wolf_home_sick_idle_, false);
			}
		}
		public override void NotifyCreatingMatrix(LevelDesignParameters level_design_parameters, ScenePackage scene_package, LevelDesigner level_designer) {
			int additional_rooms_used;
			// All creation work below, including item placement, needs CheckAdditionalRoom to
			// allow one extra room.
			if (ProceduralNarrativeUtility.CheckAdditionalRoom(this, level_design_parameters, 1, out additional_rooms_used, "AppearingCheck")) {
				if (ProceduralNarrativeUtility.CheckLevelNotBusy(this, "AppearingCheck") 
					&& ProceduralNarrativeUtility.CheckHomeNotBusy(this, "AppearingCheck")
					&& state_ == PetFindingEventStateEnum.InLevelFinding) { // Level Create
					// Claims both busy flags under this event's GUID. The level flag is released
					// when the find cutscene ends or the level unloads; the home flag is released
					// by the home sequences or by NotifyUnloadingLevel.
					ProfileDataComponent.sSingleton.SetHomeBusyState(pHandle.pGUID, true);
					ProfileDataComponent.sSingleton.SetLevelBusyState(pHandle.pGUID, true);
					level_design_parameters.pProceduralParameters.AdditionalRoomUsed(1);
					// Adds the cutscene room with one placement option spanning 0.4 to 0.6 and
					// gets back its dynamic GUID, which later resolves both to room_id_ and to the
					// room lookup below.
					string cutscene_room_dynamic_guid = level_design_parameters.pProceduralParameters.pStructure.pRooms.AddRoom(
							in_level_cutscene_room_,
							true,
							new RoomPlacementOptionParameters[] {
								new RoomPlacementOptionParameters(-1, new RangeValue(0.4f,0.6f), true)
							},
							GetRoomOwnerName()
					);
					CinematicUtility.AddIngameCutsceneLoaderToLevel (
						level_design_parameters, 
						LayoutChoosePriority.High,
						InGameCutsceneLoaderData.CreateData (
							in_game_find_player_wait_sequence_, 
							in_game_find_sequence_,
							first_replacemet_prefab_,
							8.0f,
							Vector2.zero,
							InGameCutsceneLoaderData.TileContainerDoorAction.CloseDoors,
							true,
							null,
							delegate (InGameCutsceneLoaderComponent ingame_cutscene_loader_) {
								// Runs when the find cutscene finishes. It locks and closes the
								// room's doors, taken from the KeyMakerMatrixPass public data by
								// room_id_, then sets InLevelSaving directly; SetState would add
								// nothing for this state.
								KeyMakerMatrixPassPublicData cek_mak_pass_pub_data = (KeyMakerMatrixPassPublicData)Matrix.sSinglton.pPublicDataBase.GetItem("KeyMakerMatrixPass");
								doors_ = cek_mak_pass_pub_data.GetDoors(room_id_);
								for (int i = 0; i < doors_.Count; ++i) {
									doors_[i].SetLock(true);
									doors_[i].CloseDoor(false);
								}
								state_ = PetFindingEventStateEnum.InLevelSaving;
								ProfileDataComponent.sSingleton.SetLevelBusyState(pHandle.pGUID, false);
							},
							null
						),
						InGameCutsceneLoaderComponent.StartMode.WaitForPlayer,
						delegate {
							// The room is looked up on demand, once the matrix exists.
							return Matrix.sSinglton.FindTileContainerByDynamicGUID(cutscene_room_dynamic_guid);
						},
						cutscene_spawning_tag_
					);
					level_design_parameters.OnMatrixStructureCreated += delegate (MatrixStructure structure) {
						// room_id_ only becomes valid here, after the structure is built, and both
						// the find callback and PlaySavingCutscene read it.
						room_id_ = structure.TileContainerDynamicGUIDToTileContainerID(cutscene_room_dynamic_guid);
					};
				}
				// During a collection quest, each level created while home is not busy advances
				// the item countdown. Once PlaceItem claims the home flag, no more countdown steps
				// happen until NotifyUnloadingLevel releases it.
				if (state_ == PetFindingEventStateEnum.InHomeSickQuestSet 
					&& !ProfileDataComponent.sSingleton.pIsHomeBusy) {
					PlaceItem(plants_inventory_items_, level_design_parameters);
				}
				if (state_ == PetFindingEventStateEnum.InHomeNestQuestSet 
					&& !ProfileDataComponent.sSingleton.pIsHomeBusy) {
					PlaceItem(woods_inventory_items_, level_design_parameters);
				}
			}
		}
		public override void NotifyUnloadingLevel(SceneExitModeEnum exit_mode) {
			// Releases the home flag only if this event holds it, so a flag claimed by another
			// GUID is left alone.
			if (state_ == PetFindingEventStateEnum.InHomeSickQuestSet
				&& ProfileDataComponent.sSingleton.pHomeBusyResponsibleGUID == pHandle.pGUID) {
				ProfileDataComponent.sSingleton.SetHomeBusyState(pHandle.pGUID, false);
			}
			if (state_ == PetFindingEventStateEnum.InHomeNestQuestSet
				&& ProfileDataComponent.sSingleton.pHomeBusyResponsibleGUID == pHandle.pGUID) {
				ProfileDataComponent.sSingleton.SetHomeBusyState(pHandle.pGUID, false);
			}
			if ((state_ == PetFindingEventStateEnum.InLevelFinding || state_ == PetFindingEventStateEnum.InLevelSaving)
				&& ProfileDataComponent.sSingleton.pHomeBusyResponsibleGUID == pHandle.pGUID) { // Level Closed. because of player exit level or player died.
				ProfileDataComponent.sSingleton.SetHomeBusyState(pHandle.pGUID, false);
			}
			// Leaving a level mid-rescue drops back to InLevelFinding, so the cub has to be found
			// again in a later level.
			if (state_ == PetFindingEventStateEnum.InLevelFinding 
				|| state_ == PetFindingEventStateEnum.InLevelSaving) {
				if (ProfileDataComponent.sSingleton.pLevelBusyResponsibleGUID == pHandle.pGUID) {
					ProfileDataComponent.sSingleton.SetLevelBusyState(pHandle.pGUID, false);
				}
				SetState(PetFindingEventStateEnum.InLevelFinding);
			}
		}
		public override void NotifyLoadingHomeEntities(List<EntityEnum> entities) {
			// The Contains check adds the wolf only once during the sick quest.
			if (state_ == PetFindingEventStateEnum.InHomeSickQuestSet && !entities.Contains(EntityEnum.Wolf)) {
				entities.Add(EntityEnum.Wolf);
			}
			// QuestDone ends the event: the nest entity is added, the save record is written, and
			// the event is unloaded.
			if (state_ == PetFindingEventStateEnum.QuestDone) {
				entities.Add(EntityEnum.WolfNest);
				ProceduralNarrativeUtility.CreateProceduralNarrativeSaveRecord(pHandle.pGUID);
				Unload();
			}
		}
		public override void NotifyPlayerDied() {
			// Death during the rescue resets the stage to InLevelFinding; the busy flags are left
			// for NotifyUnloadingLevel to release.
			if (state_ == PetFindingEventStateEnum.InLevelSaving) {
				SetState(PetFindingEventStateEnum.InLevelFinding);
			}
		}
		public override void NotifyGettingActiveObjectives(List<string> active_objectives) {
			if (state_ == PetFindingEventStateEnum.InHomeSickQuestSet) {
				active_objectives.Add("Find somethings to save wolf cub");
			}
			if (state_ == PetFindingEventStateEnum.InHomeNestQuestSet) {
				active_objectives.Add("Wolf cub need a house");
			}
		}
		public override void DormantNotifyCreatingMatrix(LevelDesignParameters level_design_parameters, ScenePackage scene_package, LevelDesigner level_designer) {
			// Activates only when CheckParallelCount with 0, CheckDataNotExists and CheckChance
			// all pass. Because && short-circuits, the chance is only rolled after the first two
			// checks succeed.
			if (ProceduralNarrativeUtility.CheckParallelCount(this, 0, "ActivationCheck")
				&& ProceduralNarrativeUtility.CheckDataNotExists(this, "ActivationCheck")
				&& ProceduralNarrativeUtility.CheckChance(this, active_chance_.GetValue(), "ActivationCheck")) {
				ProceduralNarrativeUtility.Activate(this);
			}
		}
		/// <summary>
		/// RegisterItems is called only from here. Entering a collection state registers one
		/// callback per item of that set.
		/// </summary>
		public void SetState(PetFindingEventStateEnum state) {
			state_ = state;
			if (state == PetFindingEventStateEnum.InHomeSickQuestSet) {
				RegisterItems(plants_inventory_items_);
			}
			if (state == PetFindingEventStateEnum.InHomeNestQuestSet) {
				RegisterItems(woods_inventory_items_);
			}
		}
		void PlaceItem(InventoryItemHandle[] inventory_item, LevelDesignParameters level_design_parameters) {
			// Counts down one level per call and clamps at 0, so once it reaches 0 every later
			// call places an item again until that item is owned. Example: a countdown of 2
			// becomes 1 on the first level and 0 on the second, where the home flag is claimed and
			// the item at item_obtain_count_ is added if the inventory lacks it.
			item_target_level_ = Mathf.Max(0, item_target_level_ - 1);
			if (item_target_level_ == 0) {
				ProfileDataComponent.sSingleton.SetHomeBusyState(pHandle.pGUID, true);
				// The index is the obtained count, so items are handed out in array order. When
				// the count reaches the set's length the state changes, so this index stays in
				// range here.
				int obtained = InventoryComponent.sSingleton.GetItemCount(inventory_item[item_obtain_count_]);
				if (obtained == 0) {
					Architect.AddItemTileContainerToLevel(
						level_design_parameters,
						LayoutChoosePriority.High,
						inventory_item[item_obtain_count_],
						null,
						GetRoomOwnerName()
					);
				}
			}
		}
		void RegisterItems(InventoryItemHandle[] inventory_item) {
			for (int i = 0; i < inventory_item.Length; ++i) {
				InventoryComponent.sSingleton.RegisterOnChange(inventory_item[i].pGUID, OnInventoryItemStateChanged);
				// Only a negative countdown triggers a reroll. After the first iteration rolls a
				// value that isn't negative, later iterations leave it unchanged.
				if (item_target_level_ < 0) {
					item_target_level_ = item_target_level_range_.GetRandomInt();
					item_obtain_count_ = 0;
				}
			}
		}
		public void PlaySavingCutscene(Vector2 position) {
			// Depends on room_id_ from the current level's cutscene room, since the loader is
			// parented to that room.
			GameObject cutscene = saving_cutscene_loader_.AcquireInstance(false);
			cutscene.transform.position = position;
			RoomComponent room = Matrix.sSinglton.FindTileContainerByID(room_id_);
			cutscene.transform.SetParent(room.transform);

			InGameCutsceneLoaderComponent ingame_cutscene_loader = cutscene.GetComponent<InGameCutsceneLoaderComponent>();
			CircleCollider2D coll = ingame_cutscene_loader.GetComponent<CircleCollider2D>();
			InGameCutsceneLoaderData data = InGameCutsceneLoaderData.CreateData(
				in_game_save_player_wait_sequence_,
				in_game_saving_sequence_,
				second_replacement_prefabe_,
				9.8f,
				Vector2.zero,
				InGameCutsceneLoaderData.TileContainerDoorAction.CloseDoors,
				true,
				null,
				delegate (InGameCutsceneLoaderComponent ingame_cutscene_loader_) {
					// Rescue done: the cub becomes sick, which drives the morning idle sequences,
					// and InLevelPetFound waits for the next DayToNight pass at home.
					is_wolf_sick_ = true;
					ScreenTextHUDComponent.sSingleton.ShowText("You saved the cub", string.Empty, wolf_cub_report_sprite_, 4.0f);
					SetState(PetFindingEventStateEnum.InLevelPetFound);
				},
				null
			);
			ingame_cutscene_loader.pData = data;
			ingame_cutscene_loader.Initialize(InGameCutsceneLoaderComponent.StartMode.WaitForPlayer);
			// The collider is only enabled after Initialize has received the loader data.
			coll.enabled = true;
		}
		public WavesDataAsset GetWavesData () {
			return pWavesData;
		}
		//Method to opening the chunk door
		public void ChunkDoorOpen() {
			// Only unlocks the doors the find cutscene locked. doors_ is null until that cutscene
			// has finished.
			for (int i = 0; i < doors_.Count; ++i) {
				doors_[i].SetLock(false);
			}
		}
	}
}
