/*
 * Spawns a miniboss where a cutscene loader sits and, when it dies, spawns a victory cutscene
 * loader at that same spot. The end of that cutscene moves the owning procedural event's state
 * machine on to its next state. Initilize stores the singleton, caches the HFSMProceduralEvent and
 * finds the cutscene state by id. It must run before MiniBossFight, which reads that state's room
 * id. MiniBossFight also records the room and position that PlayMinibossVictoryCutscene later
 * reuses. All of the narrative notification members are empty.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Valrarel;
using Valrarel.Events;
using Valrarel.Handle;
using Priterix;
using Priterix.Narrative;
using Priterix.LevelGeneration;
using Priterix.SollaDor;
using Priterix.Home;
using Priterix.King;
using Priterix.Morta;
using Priterix.Player;
using Priterix.Enemy;
using Priterix.Utilities;

namespace Assets.SollaDor
{
    public class AmirKabirData : MonoBehaviour, IActiveNarrativeEventSupporter
    {
#pragma warning disable 0649 //the private fields assigned via the editor script.
        /// <summary>
        /// Id of the state in the procedural event's HFSM whose room hosts the fight; it must
        /// resolve to a PELevelCutsceneState, or miniboss_state_ ends up null.
        /// </summary>
        [SerializeField]
        private Int32 miniboss_cutscene_state_id_;
        [SerializeField]
        private PrefabHandle miniboss_;
        [SerializeField]
        private PrefabHandle minoboss_vic_cutscene_loader_;

        [SerializeField]
        private SequenceAsset miniboss_vic_wait_sequence_;
        [SerializeField]
        private SequenceAsset miniboss_vic_sequence_;
        [SerializeField]
        private PrefabHandle miniboss_vic_replacement_;
#pragma warning restore 0649
        /// <summary>
        /// Filled by Initilize; MiniBossFight reads its pRoomID to locate the fight room.
        /// </summary>
        private PELevelCutsceneState miniboss_state_;
        private HFSMProceduralEvent procedural_event_;
        private RoomComponent miniboss_room_;
        /// <summary>
        /// The trigger loader's transform, kept so the victory loader spawns where the fight began.
        /// </summary>
        private Transform miniboss_vic_position_;

        public static AmirKabirData sSingleton { get; private set; }

        /// <summary>
        /// Sets sSingleton to the most recent instance that ran this, so a later instance replaces
        /// an earlier one.
        /// </summary>
        private void Initilize(object sender, object parameter)
        {
            sSingleton = this;
            procedural_event_ = GetComponent<HFSMProceduralEvent>();
            miniboss_state_ = procedural_event_.pHFSM.FindState(miniboss_cutscene_state_id_) as PELevelCutsceneState;
        }

        [EventTarget]
        private void MiniBossFight(InGameCutsceneLoaderComponent cutscene_loader)
        {
            // The room is looked up again on each fight and is also the parent for the victory
            // loader.
            miniboss_room_ = Matrix.sSinglton.FindTileContainerByID(miniboss_state_.pRoomID);
            miniboss_vic_position_ = cutscene_loader.transform;
            GameObject miniboss_instance = miniboss_.AcquireInstance(false);
            miniboss_instance.transform.position = cutscene_loader.transform.position;
            // The miniboss becomes a child of the room's transform instead of staying at the scene
            // root.
            miniboss_instance.transform.SetParent(miniboss_room_.transform);
            // Unsubscribing first keeps a single subscription, so the victory cutscene can't be
            // started twice if the same instance is acquired again.
            miniboss_instance.GetComponent<EnemyBase>().OnEnteredDieState -= AmirKabirMiniBoss_OnEnteredDieState;
            miniboss_instance.GetComponent<EnemyBase>().OnEnteredDieState += AmirKabirMiniBoss_OnEnteredDieState;
        }

        /// <summary>
        /// Runs when the miniboss enters its die state: starts the victory cutscene, then detaches
        /// itself from that enemy.
        /// </summary>
        private void AmirKabirMiniBoss_OnEnteredDieState(EnemyBase enemy)
        {
            PlayMinibossVictoryCutscene();
            enemy.OnEnteredDieState -= AmirKabirMiniBoss_OnEnteredDieState;
        }

        private void PlayMinibossVictoryCutscene()
        {
            // Uses the position and room stored by MiniBossFight, so this only works after a fight
            // has been set up.
            GameObject loader_instance = minoboss_vic_cutscene_loader_.AcquireInstance(false);
            loader_instance.transform.position = miniboss_vic_position_.position;
            loader_instance.transform.SetParent(miniboss_room_.transform);
            InGameCutsceneLoaderComponent loader_component = loader_instance.GetComponent<InGameCutsceneLoaderComponent>();
            // The wait sequence, victory sequence and replacement prefab come from the serialized
            // fields, and the doors are set to close. The remaining literal arguments are passed
            // through unchanged.
            InGameCutsceneLoaderData data = InGameCutsceneLoaderData.CreateData(miniboss_vic_wait_sequence_, miniboss_vic_sequence_,
                                                                 miniboss_vic_replacement_, 9.8f, Vector2.zero,
                                                                 InGameCutsceneLoaderData.TileContainerDoorAction.CloseDoors, true, null,
                                                                 ingame_loader =>
                                                                 {
                                                                     // When the loader's completion callback fires, the
                                                                     // procedural event leaves the cutscene state.
                                                                     procedural_event_.GotoNextState();
                                                                 }, null);
            loader_component.pData = data;
            // Data must be assigned before Initialize, and the WaitForPlayer mode holds the
            // cutscene back until the player arrives.
            loader_component.Initialize(InGameCutsceneLoaderComponent.StartMode.WaitForPlayer);
        }

        #region IActiveNarrativeEventSupporter Members

        /// <summary>
        /// Each of these interface members is deliberately empty; this class reacts to none of the
        /// narrative notifications.
        /// </summary>
        public void NotifyBeforeHomeDayPassStateSet(Priterix.Home.DayPassSequenceStateEnum state)
        {
        }

        public void NotifyBeforeHomeStartScreenStateSet(Priterix.Home.StartScreenStateEnum state)
        {
        }

        public void NotifyBeforeLoadingHome()
        {
        }

        public void NotifyBeforeLoadingScene(Priterix.LevelGeneration.ScenePackage scene_package)
        {
        }

        public void NotifyBeforeStartingPlaceLevels(Priterix.LevelGeneration.ScenePackage scene_package)
        {
        }

        public void NotifyCreatingMatrix(Priterix.LevelGeneration.LevelDesignParameters level_design_parameters, Priterix.LevelGeneration.ScenePackage scene_package, Priterix.LevelGeneration.LevelDesigner level_designer)
        {
        }

        public void NotifyDeliverMessage(object[] contents)
        {
        }

        public void NotifyEnteringHomeInitialState()
        {
        }

        public void NotifyEnteringMortaMenu(Priterix.LevelGeneration.ScenePackage scene_package)
        {
        }

        public void NotifyGettingActiveObjectives(List<string> active_objectives)
        {
        }

        public void NotifyGettingMentalTextPackage(ActiveMentalTextPackageContainer package_container)
        {
        }

        public void NotifyHomeMorningStarted()
        {
        }

        public void NotifyLeavingHome()
        {
        }

        public void NotifyLevelFinished(Priterix.LevelGeneration.ScenePackage scene_package)
        {
        }

        public void NotifyLoadingHomeEntities(List<Priterix.Narrative.EntityEnum> entities)
        {
        }

        public void NotifyPlaceLevelsFinished(Priterix.Morta.MortaPlacesEnum finished_place)
        {
        }

        public void NotifyPlayerDied()
        {
        }

        public void NotifySessionEndButtonClicked(Priterix.Morta.MortaPlacesEnum place, Priterix.King.GameRunFinishReasonEnum run_finish_reason)
        {
        }

        public void NotifyShowingCharacterSelectMenu(List<Priterix.Player.PlayerCharacterEnum> players)
        {
        }

        public void NotifyShowingNextMortaMenuPlaces(List<Pair<Priterix.Morta.MortaPlacesEnum, Action>> places)
        {
        }

        public void NotifyUnloadingLevel(Priterix.LevelGeneration.SceneExitModeEnum exit_mode)
        {
        }
        #endregion
    }
}
