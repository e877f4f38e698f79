/*
 * Supports the cart defense quest, which is driven by an HFSMProceduralEvent on the same object.
 * Initialize stores the singleton and watches inventory changes to the gift item. While the event
 * is still PrePushingToHFSM, matrix creation hooks ReplacementCallback onto the cutscene state;
 * the callback spawns a champion masher and archers into the replacement scene and hands it the
 * gift item. CloseDoors and OpenDoors find the room through the cutscene state's room id,
 * QuestDone advances the HFSM, and unloading the level drops the inventory watch.
 */
using Valrarel;
using Valrarel.Events;
using Valrarel.FMOD;
using Valrarel.Handle;
using System;
using System.Collections.Generic;
using UnityEngine;
using Priterix.Enemy;
using Priterix.GameManager;
using Priterix.Home;
using Priterix.Inventory;
using Priterix.LevelGeneration;
using Priterix.LevelGeneration.Copenhagen;
using Priterix.LevelGeneration.KeyMaker;
using Priterix.LevelGeneration.Smith;
using Priterix.Loot;
using Priterix.Morta;
using Priterix.Narrative;
using Priterix.Player;
using Priterix.Sound;
using Priterix.UI;
using Priterix.Utilities;
using Priterix.King;

namespace Priterix.SollaDor
{
    public class RefugeesCartDefenseData : MonoBehaviour, IActiveNarrativeEventSupporter
    {
        #region Variables
        /// <summary>
        /// Taken from the same GameObject in Initialize; QuestDone and the door methods go through
        /// its HFSM.
        /// </summary>
        HFSMProceduralEvent procedural_event_;
        /// <summary>
        /// Id of an HFSM state that must be a PELevelCutsceneState; the as-casts below yield null
        /// for any other state type.
        /// </summary>
        [SerializeField]
        int cutscene_state_id_;
        [SerializeField]
        PrefabHandle masher_goblin_;
        [SerializeField]
        PrefabHandle archer_goblin_;
        [SerializeField]
        InventoryItemHandle gift_item_;
        [SerializeField]
        FMODEvent end_narration_;

        public static RefugeesCartDefenseData sSingleton { get; private set; }
        public FMODEvent pEndNarration { get { return end_narration_; } }

        #endregion Variables

        #region Unity
        [EventTarget]
        private void Initialize()
        {
            sSingleton = this;
            procedural_event_ = GetComponent<HFSMProceduralEvent>();
            // Removed again with UnregisterOnChange in NotifyUnloadingLevel.
            InventoryComponent.sSingleton.RegisterOnChange(gift_item_.pGUID, OnInventoryItemStateChanged);
        }
        #endregion Unity

        private void ReplacementCallback(InGameCutsceneLoaderComponent ingame_cutscene_loader, GameObject replacement)
        {
            RefugeesDefenseReplacement replacement_object = replacement.GetComponent<RefugeesDefenseReplacement>();
            // Must be set here because RefugeesDefenseReplacement.Reward spawns pGiftItem.
            replacement_object.pGiftItem = gift_item_;


            GameObject goblin = masher_goblin_.AcquireInstance(false);
            EnemyBase enemy_base = goblin.GetComponent<EnemyBase>();
            // Only the masher is made a champion; the archers are spawned unchanged.
            LevelGeneration.Smith.EnemySpawnAreaComponent.MakeEnemyChampion(enemy_base);
            // Parented under the masher position so that the replacement's Start counts it among
            // its enemies.
            goblin.transform.SetParent(replacement_object.pMasherPosition);
            goblin.transform.position = replacement_object.pMasherPosition.position;

            for (int i = 0; i < replacement_object.pArcherPosition.Length; ++i)
            {
                goblin = archer_goblin_.AcquireInstance(false);
                goblin.transform.position = replacement_object.pArcherPosition[i].position;
                goblin.transform.SetParent(replacement_object.pArcherPosition[i]);
            }
        }

        public void QuestDone()
        {
            // Called from RefugeesDefenseReplacement.Reward after the doors are unlocked.
            procedural_event_.GotoNextState();
        }

        /// <summary>
        /// Takes the cutscene loader as an event target. It closes each door and then locks it, the
        /// reverse of the raid's order.
        /// </summary>
        [EventTarget]
        public void CloseDoors(InGameCutsceneLoaderComponent cutscene_loader)
        {
            PELevelCutsceneState cutscene_state = procedural_event_.pHFSM.FindState(cutscene_state_id_) as PELevelCutsceneState;
            // The cutscene state's pRoomID picks the room whose doors KeyMaker returns.
            int room_id = cutscene_state.pRoomID;
            KeyMakerMatrixPassPublicData keymaker_public = (KeyMakerMatrixPassPublicData)Matrix.sSinglton.pPublicDataBase.GetItem("KeyMakerMatrixPass");
            List<DoorComponentBase> doors = keymaker_public.GetDoors(room_id);

            for (int i = 0; i < doors.Count; ++i)
            {
                doors[i].CloseDoor(false);
                doors[i].SetLock(true);
            }
        }

        public void OpenDoors()
        {
            PELevelCutsceneState cutscene_state = procedural_event_.pHFSM.FindState(cutscene_state_id_) as PELevelCutsceneState;
            int room_id = cutscene_state.pRoomID;
            KeyMakerMatrixPassPublicData keymaker_public = (KeyMakerMatrixPassPublicData)Matrix.sSinglton.pPublicDataBase.GetItem("KeyMakerMatrixPass");
            List<DoorComponentBase> doors = keymaker_public.GetDoors(room_id);

            for (int i = 0; i < doors.Count; ++i)
            {
                // Only unlocks; closed doors are not reopened here.
                doors[i].SetLock(false);
            }
        }

        void OnInventoryItemStateChanged(InventoryComponent inventory, InventoryItemStateChangeEnum change, InventoryItemHandle item)
        {
            if (change != InventoryItemStateChangeEnum.Added)
                return;
            GameManagerComponent.sSingleton.AddEventReport(new Priterix.CameraManager.ReportItemData(gift_item_.pReportSprite, "You recieved a " + gift_item_.pDisplayName + " as a gift"));
            ScreenTextHUDComponent.sSingleton.ShowText("You recieved a gift", gift_item_.pDisplayName, gift_item_.pSprite, 3f);
        }

        #region Narrative
        /// <summary>
        /// Required by IActiveNarrativeEventSupporter, like the other empty notifications below;
        /// this event does nothing before a scene loads.
        /// </summary>
        public void NotifyBeforeLoadingScene(ScenePackage scene_package)
        {

        }

        public void NotifyCreatingMatrix(LevelDesignParameters level_design_parameters, ScenePackage scene_package, LevelDesigner level_designer)
        {
            // Check if we are in waiting state of HFSM
            if (procedural_event_.pState == HFSMProceduralEventState.PrePushingToHFSM)
            {
                // Unsubscribing first keeps ReplacementCallback attached only once, even if
                // several levels are created while the event waits in PrePushingToHFSM.
                PELevelCutsceneState cutscene_state = procedural_event_.pHFSM.FindState(cutscene_state_id_) as PELevelCutsceneState;
                cutscene_state.OnCutsceneReplaced -= ReplacementCallback;
                cutscene_state.OnCutsceneReplaced += ReplacementCallback;
            };
        }

        public void NotifyLevelFinished(ScenePackage scene_package)
        {
        }

        public void NotifyPlayerDied()
        {
        }

        public void NotifyUnloadingLevel(SceneExitModeEnum exit_mode)
        {
            // Ends the gift watch started in Initialize; the music parameter is set the same way
            // as in the raid's unload.
            InventoryComponent.sSingleton.UnregisterOnChange(gift_item_.pGUID, OnInventoryItemStateChanged);
            MusicManagerComponent.sSingleton.SetParameterValue(2, "ToEnd", 1f);
        }

        public void NotifyBeforeStartingPlaceLevels(ScenePackage scene_package)
        {
        }
        public void NotifyPlaceLevelsFinished(MortaPlacesEnum finished_place)
        {
        }

        public void NotifySessionEndButtonClicked(MortaPlacesEnum place, GameRunFinishReasonEnum run_finish_reason)
        {
        }

        public void NotifyDeliverMessage(object[] contents)
        {
        }

        public void NotifyEnteringHomeInitialState()
        {
        }

        public void NotifyBeforeHomeDayPassStateSet(DayPassSequenceStateEnum state)
        {
        }

        public void NotifyBeforeHomeStartScreenStateSet(StartScreenStateEnum state)
        {
        }

        public void NotifyBeforeLoadingHome()
        {
        }

        public void NotifyHomeMorningStarted()
        {
        }

        public void NotifyLeavingHome()
        {
        }

        public void NotifyEnteringMortaMenu(ScenePackage scene_package)
        {
        }

        public void NotifyLoadingHomeEntities(List<EntityEnum> entities)
        {
        }

        public void NotifyShowingCharacterSelectMenu(List<PlayerCharacterEnum> players)
        {
        }

        public void NotifyShowingNextMortaMenuPlaces(List<Pair<MortaPlacesEnum, Action>> places)
        {
        }

        public void NotifyGettingActiveObjectives(List<string> active_objectives)
        {
        }

        public void NotifyGettingMentalTextPackage(ActiveMentalTextPackageContainer package_container)
        {
        }

        #endregion Narrative
    }
}
