using UnityEngine;
using System.Collections.Generic;
using System.Text;
using Valrarel;
using ZenraRen;
using Valrarel.Utilities;
using Priterix.Narrative;
using Priterix.Morta;
using Priterix.LevelGeneration;
using Priterix.Player;
using Priterix.King;
using Priterix.Home;

public abstract class HFSMProceduralEventStateBase : State, IActiveNarrativeEventSupporter
{ 
  public Priterix.SollaDor.HFSMProceduralEvent pProceduralEvent {get; private set;}

  /// <summary>
  /// This represents the verbosity level of this procedural event. This is different from
  /// the 'General Verbose' of this event's code element.
  /// This verbosity flag lets this procedural event to log messages indepedently from its code element's
  /// general verbose.
  /// Notice that if both this, and the 'General Verbose' is off, no log messages will be shown.
  /// This flag is useful when the 'General Verbose' flag is either shared or have no meaning to this event's code element.
  /// </summary>
  protected bool pVerbose {get {return verbose_;}}





  [ExposeField]
  private bool verbose_;









  public override void InitializeState()
  {
    pProceduralEvent = pGameObjectTransform.GetComponent<Priterix.SollaDor.HFSMProceduralEvent>();
  }

  public override void CheckNotification(object sender, params object[] notification_parameters)
  {
    NarrativeEventTranslatorUtility.CheckNotification(notification_parameters, this, null);
  }



  /// <summary>
  /// This function is called when SollaDor informs that a new procedural narrative level
  /// is about to be loaded.
  /// </summary>
  /// <param name="scene_package"></param>
    public virtual void NotifyBeforeLoadingScene(ScenePackage scene_package) {}
  /// <summary>
  /// This function is called when SollaDor informs that a new procedural level is about
  /// to be generated. This event can modify the level's matrix, before it interprets it.
  /// </summary>
  /// <param name="level_design_parameters"></param>
  /// <param name="scene_package"></param>
  /// <param name="level_designer"></param>
    public virtual void NotifyCreatingMatrix(LevelDesignParameters level_design_parameters, ScenePackage scene_package, LevelDesigner level_designer) {}

    public virtual void NotifyLevelFinished(ScenePackage scene_package) {}

    public virtual void NotifyPlayerDied() {}

    public virtual void NotifyUnloadingLevel(SceneExitModeEnum exit_mode) {}

    public virtual void NotifyBeforeStartingPlaceLevels(ScenePackage scene_package) {}

    public virtual void NotifyPlaceLevelsFinished(MortaPlacesEnum finished_place) {}

    public virtual void NotifySessionEndButtonClicked(MortaPlacesEnum place, GameRunFinishReasonEnum run_finish_reason) {}

    public virtual void NotifyDeliverMessage(object[] contents) {}

    public virtual void NotifyEnteringHomeInitialState() {}

    public virtual void NotifyBeforeLoadingHome() {}

    public virtual void NotifyHomeMorningStarted() {}

    public virtual void NotifyEnteringMortaMenu(ScenePackage scene_package) {}

    public virtual void NotifyLeavingHome() {}

    public virtual void NotifyLoadingHomeEntities(List<EntityEnum> entities) {}

    public virtual void NotifyShowingCharacterSelectMenu(List<PlayerCharacterEnum> players) {}

    public virtual void NotifyShowingNextMortaMenuPlaces(List<Pair<MortaPlacesEnum, System.Action>> places) {}

    public virtual void NotifyBeforeHomeDayPassStateSet(DayPassSequenceStateEnum state) {}

    public virtual void NotifyBeforeHomeStartScreenStateSet(StartScreenStateEnum state) {}

    public virtual void NotifyGettingActiveObjectives(List<string> active_objectives) {}

    public virtual void NotifyGettingMentalTextPackage(ActiveMentalTextPackageContainer package_container) {}









  /// <summary>
  /// Gets the Procedural Event -> Event -> State text used while writing room owner text.
  /// </summary>
  /// <returns></returns>
  protected string GetRoomOwnerText()
  {
    StringBuilder room_owner = new StringBuilder();

    room_owner.Append(pProceduralEvent.name);	// Procedural Event.
    room_owner.Append(":");
    room_owner.Append(GetActionName());			// Event.
    room_owner.Append(":");
    room_owner.Append(pStateName);				// State.

    return room_owner.ToString();
  }






  /// <summary>
  /// This should be overidden by all states, so that any log message would have a nametag similar to this:
  /// 
  /// [ProceduralEvent : Action : State]
  /// 
  /// You need to override this function and return the Action part of that name tag.
  /// </summary>
  /// <returns></returns>
  protected abstract string GetActionName();

  /// <summary>
  /// Appends styled state name to the given log buffer.
  /// </summary>
  /// <param name="log"></param>
  protected void AppendStateName(StringBuilder log)
  {
    StringBuilder state_name = new StringBuilder();

    state_name.Append("[");
    state_name.Append(pProceduralEvent.name);
    state_name.Append(" : "); 
    state_name.Append(GetActionName());
    state_name.Append(" : ");
    state_name.Append(pStateName);
    state_name.Append("]"); 

    StringUtility.AppendWithColor(log, state_name.ToString(), "orange");
  }

  /// <summary>
  /// Logs string to output window.
  /// The difference between this function and Debug.Log is:
  /// 
  /// 1) Log uses both procedural event's and procedural event state's verboses to decide whether or not to log. 
  /// 2) The log output contains procedural event name, event name and state name tags. (Eg: [ProceduralEvent : Action : State]).
  /// </summary>
  /// <param name="log_text"></param>
  /// <param name="parameters"></param>
  protected void Log(string log_text, params object[] parameters)
  {
    if (pProceduralEvent.pGeneralVerbose || verbose_)
    {
      StringBuilder log = new StringBuilder();

      AppendStateName(log);

      log.Append(" ");
      log.Append(log_text);

      Debug.Log(LogUtility.Highlight(log.ToString(), "orange", parameters));
    }

  }

}
