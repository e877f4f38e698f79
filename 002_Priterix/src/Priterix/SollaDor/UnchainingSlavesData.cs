/*
 * Drives the slave-unchaining procedural event, holding the HFSMProceduralEvent on the same
 * GameObject plus the prefabs and narration the event uses. While the matrix is being created and
 * the event is still in PrePushingToHFSM, it subscribes ReplacementCallback to the cutscene
 * state's OnCutsceneReplaced. That callback spawns a ghost and spear soldiers at anchors taken
 * from the replacement object. CloseDoors locks the cutscene room's doors. OpenDoors and QuestDone
 * are called by UnchainingSlavesReplacement once the slaves are freed.
 */
using System.Collections.Generic;
using Valrarel;
using Valrarel.FMOD;
using Valrarel.Handle;
using Valrarel.Utilities;
using UnityEngine;
using Priterix.Enemy;
using Priterix.LevelGeneration;
using Priterix.LevelGeneration.KeyMaker;
using Priterix.Narrative;
using Priterix.Utilities;

namespace Priterix.SollaDor
{
  public class UnchainingSlavesData : MonoBehaviour, IActiveNarrativeEventSupporter
  {
    public static UnchainingSlavesData    sSingleton { get; private set; }

    private HFSMProceduralEvent           procedural_event_;
    [SerializeField]
    private int                           cutscene_state_id_;
    [SerializeField]
    private PrefabHandle                  ghost_;
    [SerializeField]
    private PrefabHandle                  spear_soldier_;
    [SerializeField]
    private FMODEvent                     end_narration_;
    public FMODEvent                      pEndNarration { get { return end_narration_; } }

    /// <summary>
    /// Runs through the event system, not Awake. Until it has run, sSingleton and procedural_event_
    /// are unset and the door, quest and matrix methods would fail.
    /// </summary>
    [Valrarel.Events.EventTargetAttribute]
    private void Initialize()
    {
      sSingleton = this;
      procedural_event_ = GetComponent<HFSMProceduralEvent>();
    }

    /// <summary>
    /// Both the ghost and each spear soldier are parented to their anchor and placed at its world
    /// position. SetParent keeps world position by default, so the two call orders used here end at
    /// the same place. An empty spear array spawns only the ghost.
    /// </summary>
    private void ReplacementCallback(InGameCutsceneLoaderComponent ingame_cutscene_loader, GameObject replacement)
    {
      UnchainingSlavesReplacement slaves_replacement = replacement.GetComponent<UnchainingSlavesReplacement>();
      GameObject ghost = ghost_.AcquireInstance(false);
      EnemyBase ghost_enemy = ghost.GetComponent<EnemyBase>();
      ghost.transform.SetParent(slaves_replacement.pGhostPosition);
      ghost.transform.position = slaves_replacement.pGhostPosition.position;

      for (int i = 0; i < slaves_replacement.pSpearPosition.Length; i++)
      {
        var spear = spear_soldier_.AcquireInstance(false);

        spear.transform.position = slaves_replacement.pSpearPosition[i].position;
        spear.transform.SetParent(slaves_replacement.pSpearPosition[i]);
      }
    }

    public void QuestDone()
    {
      this.procedural_event_.GotoNextState();
    }

    [Valrarel.Events.EventTargetAttribute]
    public void CloseDoors(InGameCutsceneLoaderComponent cutscene_loadre)
    {
      // cutscene_state_id_ must name a PELevelCutsceneState; for any other state the as cast gives
      // null and the next line throws. The room ID read from it selects which doors the
      // KeyMakerMatrixPass data returns.
      var state = this.procedural_event_.pHFSM.FindState(cutscene_state_id_) as PELevelCutsceneState;
      int room_id = state.pRoomID;
      var key_maker_matrix_pass_public_data = (KeyMakerMatrixPassPublicData)Matrix.sSinglton.pPublicDataBase.GetItem("KeyMakerMatrixPass");
      List<DoorComponentBase> doors = key_maker_matrix_pass_public_data.GetDoors(room_id);

      for (int i = 0; i < doors.Count; i++)
      {
        // Doors are closed and then locked; OpenDoors below reverses only the lock.
        doors[i].CloseDoor(false);
        doors[i].SetLock(true);
      }
    }

    /// <summary>
    /// Looks up the same room as CloseDoors but calls only SetLock(false), with no call to open the
    /// doors.
    /// </summary>
    public void OpenDoors()
    {
      PELevelCutsceneState state = this.procedural_event_.pHFSM.FindState(cutscene_state_id_) as PELevelCutsceneState;
      int room_id = state.pRoomID;
      var key_maker_matrix_pass_public_data = (KeyMakerMatrixPassPublicData)Matrix.sSinglton.pPublicDataBase.GetItem("KeyMakerMatrixPass");
      List<DoorComponentBase> doors = key_maker_matrix_pass_public_data.GetDoors(room_id);

      for (int i = 0; i < doors.Count; i++)
      {
        doors[i].SetLock(false);
      }
    }

    /// <summary>
    /// This and the other empty notifications exist to satisfy IActiveNarrativeEventSupporter; this
    /// event has no work for them.
    /// </summary>
    public void NotifyBeforeLoadingScene(ScenePackage scene_package)
    {

    }

    public void NotifyCreatingMatrix(LevelDesignParameters level_design_parameters, 
      ScenePackage scene_package, LevelDesigner level_designer)
    {
      // Subscription happens only before the event is pushed into the HFSM; in any other state
      // this call does nothing.
      if (this.procedural_event_.pState == HFSMProceduralEventState.PrePushingToHFSM)
      {
        PELevelCutsceneState state = this.procedural_event_.pHFSM.FindState(cutscene_state_id_) as PELevelCutsceneState;
        // Watch out for multiple subscription
        state.OnCutsceneReplaced -= ReplacementCallback;
        // Removing first means repeated calls end with exactly one subscription; removing a
        // handler that is not attached is a no-op.
        state.OnCutsceneReplaced += ReplacementCallback;
      }
    }

    public void NotifyLevelFinished(ScenePackage scene_package)
    {

    }

    public void NotifyPlayerDied()
    {

    }

    public void NotifyUnloadingLevel(SceneExitModeEnum exit_mode)
    {

    }

    public void NotifyBeforeStartingPlaceLevels(ScenePackage scene_package)
    {

    }

    public void NotifyPlaceLevelsFinished(Morta.MortaPlacesEnum finished_place)
    {

    }

    public void NotifySessionEndButtonClicked(Morta.MortaPlacesEnum place, King.GameRunFinishReasonEnum run_finish_reason)
    {

    }

    public void NotifyDeliverMessage(object[] contents)
    {

    }

    public void NotifyEnteringHomeInitialState()
    {

    }

    public void NotifyBeforeLoadingHome()
    {

    }

    public void NotifyHomeMorningStarted()
    {

    }

    public void NotifyBeforeHomeDayPassStateSet(Home.DayPassSequenceStateEnum state)
    {

    }

    public void NotifyBeforeHomeStartScreenStateSet(Home.StartScreenStateEnum state)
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

    public void NotifyShowingCharacterSelectMenu(List<Player.PlayerCharacterEnum> players)
    {

    }

    public void NotifyShowingNextMortaMenuPlaces(List<Pair<Morta.MortaPlacesEnum, System.Action>> places)
    {

    }

    public void NotifyGettingActiveObjectives(List<string> active_objectives)
    {

    }

    public void NotifyGettingMentalTextPackage(ActiveMentalTextPackageContainer package_container)
    {

    }
  }
}
