/*
 * Bridges narrative notifications to a hierarchical state machine (hfsm_) and a list of helper
 * components. While the event is active, each Notify override runs the same three phases: it calls
 * every supporter, forwards the notification to the HFSM through NarrativeEventTranslatorUtility
 * (some overrides also push a plain EventCodeEnum event), then calls every supporter again, with
 * pState naming the current phase. While dormant, the DormantNotify overrides only test
 * activation_condition_ and activate the event through ProceduralNarrativeUtility when it passes.
 * Awake must run before any Notify call, since it builds the supporter list those loops walk.
 */
using UnityEngine;
using System.Collections.Generic;
using Valrarel;
using Valrarel.Data;
using ZenraRen;
using Valrarel.Events;
using Priterix.Narrative;
using Priterix.LevelGeneration;
using Priterix.Utilities;
using Priterix.Morta;
using Priterix.King;
using Priterix.Home;
using Priterix.Player;

namespace Priterix.SollaDor
{
public class HFSMProceduralEvent : ProceduralEventBase
{   
  /// <summary>
  /// Override this and return the event prefab name.
  /// </summary>
  /// <returns></returns>
  public override string GetName()
  {
    // Returns the serialized event_name_, whereas the Log tags in HFSMProceduralEventStateBase
    // print the Unity object name, so the two match only if the field is kept equal to it.
    return event_name_;
  }

  /// <summary>
  /// This function is called when SollaDor informs that the program is about to load a new level.
  /// DO NOT PUSH any new events to this procedural event for the HFSM from within this function.
  /// </summary>
  /// <param name="scene_package"></param>
  public override void NotifyBeforeLoadingScene(ScenePackage scene_package)
  {
    // Phase one: supporters hear of the scene before any HFSM state does, while pState reads
    // PrePushingToHFSM.
    pState = HFSMProceduralEventState.PrePushingToHFSM;

    // Supporters are called in list order, which is the order of
    // active_event_supporter_components_ as copied in Awake; an empty list simply skips both
    // loops.
    for (int active_event_supporter_index = 0; active_event_supporter_index < active_event_supporters_.Count; ++active_event_supporter_index)
    {
      active_event_supporters_[active_event_supporter_index].NotifyBeforeLoadingScene(scene_package);
    }


    pState = HFSMProceduralEventState.PushingToHFSM;
    // States derived from HFSMProceduralEventStateBase implement the same Notify methods as the
    // supporters and pass their CheckNotification parameters back into
    // NarrativeEventTranslatorUtility.
    NarrativeEventTranslatorUtility.Push_BeforeLoadingScene_Notification(hfsm_, scene_package);
    pState = HFSMProceduralEventState.PostPushingToHFSM;


    // Phase two repeats the identical call, so every supporter is called twice per notification;
    // pState, now PostPushingToHFSM, is what lets a supporter tell the two calls apart.
    for (int active_event_supporter_index = 0; active_event_supporter_index < active_event_supporters_.Count; ++active_event_supporter_index)
    {
      active_event_supporters_[active_event_supporter_index].NotifyBeforeLoadingScene(scene_package);
    }

    // There is no try/finally: if a supporter or the push throws, the remaining steps are skipped
    // and pState stays at the phase in which it was thrown.
    pState = HFSMProceduralEventState.None;
  }

  /// <summary>
  /// The only active notification that carries level design parameters and the level designer; the
  /// same three objects go to both supporter passes and to the HFSM push.
  /// </summary>
  public override void NotifyCreatingMatrix(LevelDesignParameters level_design_parameters, ScenePackage scene_package, LevelDesigner level_designer)
  {
    pState = HFSMProceduralEventState.PrePushingToHFSM;

    for (int active_event_supporter_index = 0; active_event_supporter_index < active_event_supporters_.Count; ++active_event_supporter_index)
    {
      active_event_supporters_[active_event_supporter_index].NotifyCreatingMatrix(level_design_parameters,scene_package,level_designer);
    }


    // Same phase layout as NotifyBeforeLoadingScene; only the arguments and the translator method
    // differ.
    pState = HFSMProceduralEventState.PushingToHFSM;
    NarrativeEventTranslatorUtility.Push_CreatingMatrix_Notification(hfsm_, level_design_parameters, scene_package, level_designer);
    pState = HFSMProceduralEventState.PostPushingToHFSM;


    for (int active_event_supporter_index = 0; active_event_supporter_index < active_event_supporters_.Count; ++active_event_supporter_index)
    {
      active_event_supporters_[active_event_supporter_index].NotifyCreatingMatrix(level_design_parameters, scene_package, level_designer);
    }

    pState = HFSMProceduralEventState.None;
  }

  /// <summary>
  /// Unlike the scene-loading notifications, this one also pushes EventCodeEnum.LevelFinished, so
  /// states can react to the plain event code as well as the translated notification.
  /// </summary>
  public override void NotifyLevelFinished(ScenePackage scene_package)
  {
    pState = HFSMProceduralEventState.PrePushingToHFSM;

    for (int active_event_supporter_index = 0; active_event_supporter_index < active_event_supporters_.Count; ++active_event_supporter_index)
    {
      active_event_supporters_[active_event_supporter_index].NotifyLevelFinished(scene_package);
    }


    pState = HFSMProceduralEventState.PushingToHFSM;
    NarrativeEventTranslatorUtility.Push_LevelFinished_Notification(hfsm_, scene_package);
    // Pushed after the translated notification and with a null payload, so a state handling only
    // the event code has no access to scene_package.
    hfsm_.PushEvent(EventCodeEnum.LevelFinished, null);
    pState = HFSMProceduralEventState.PostPushingToHFSM;


    for (int active_event_supporter_index = 0; active_event_supporter_index < active_event_supporters_.Count; ++active_event_supporter_index)
    {
      active_event_supporters_[active_event_supporter_index].NotifyLevelFinished(scene_package);
    }

    pState = HFSMProceduralEventState.None;
  }

  /// <summary>
  /// Takes no arguments; the HFSM receives both the translated notification and
  /// EventCodeEnum.PlayerDied, in that order.
  /// </summary>
  public override void NotifyPlayerDied()
  {
    pState = HFSMProceduralEventState.PrePushingToHFSM;

    for (int active_event_supporter_index = 0; active_event_supporter_index < active_event_supporters_.Count; ++active_event_supporter_index)
    {
      active_event_supporters_[active_event_supporter_index].NotifyPlayerDied();
    }


    pState = HFSMProceduralEventState.PushingToHFSM;
    NarrativeEventTranslatorUtility.Push_PlayerDied_Notification(hfsm_);
    // Pushed second, after the translated notification, with no payload.
    hfsm_.PushEvent(EventCodeEnum.PlayerDied, null);
    pState = HFSMProceduralEventState.PostPushingToHFSM;


    for (int active_event_supporter_index = 0; active_event_supporter_index < active_event_supporters_.Count; ++active_event_supporter_index)
    {
      active_event_supporters_[active_event_supporter_index].NotifyPlayerDied();
    }

    pState = HFSMProceduralEventState.None;
  }

  public override void NotifyUnloadingLevel(SceneExitModeEnum exit_mode)
  {
    pState = HFSMProceduralEventState.PrePushingToHFSM;

    for (int active_event_supporter_index = 0; active_event_supporter_index < active_event_supporters_.Count; ++active_event_supporter_index)
    {
      active_event_supporters_[active_event_supporter_index].NotifyUnloadingLevel(exit_mode);
    }


    pState = HFSMProceduralEventState.PushingToHFSM;
    NarrativeEventTranslatorUtility.Push_UnloadingLevel_Notification(hfsm_, exit_mode);
    // exit_mode travels only inside the translated notification; the plain UnloadingLevel event
    // carries null.
    hfsm_.PushEvent(EventCodeEnum.UnloadingLevel, null);
    pState = HFSMProceduralEventState.PostPushingToHFSM;


    for (int active_event_supporter_index = 0; active_event_supporter_index < active_event_supporters_.Count; ++active_event_supporter_index)
    {
      active_event_supporters_[active_event_supporter_index].NotifyUnloadingLevel(exit_mode);
    }

    pState = HFSMProceduralEventState.None;
  }

  /// <summary>
  /// Pushes only the translated notification, with no plain event code, so nothing keyed on an
  /// EventCodeEnum value is pushed here.
  /// </summary>
  public override void NotifyBeforeStartingPlaceLevels(ScenePackage scene_package)
  {
    pState = HFSMProceduralEventState.PrePushingToHFSM;

    for (int active_event_supporter_index = 0; active_event_supporter_index < active_event_supporters_.Count; ++active_event_supporter_index)
    {
      active_event_supporters_[active_event_supporter_index].NotifyBeforeStartingPlaceLevels(scene_package);
    }


    pState = HFSMProceduralEventState.PushingToHFSM;
    NarrativeEventTranslatorUtility.Push_BeforeStartingPlaceLevels_Notification(hfsm_, scene_package);
    pState = HFSMProceduralEventState.PostPushingToHFSM;


    for (int active_event_supporter_index = 0; active_event_supporter_index < active_event_supporters_.Count; ++active_event_supporter_index)
    {
      active_event_supporters_[active_event_supporter_index].NotifyBeforeStartingPlaceLevels(scene_package);
    }

    pState = HFSMProceduralEventState.None;
  }

  public override void NotifyPlaceLevelsFinished(MortaPlacesEnum finished_place)
  {
    pState = HFSMProceduralEventState.PrePushingToHFSM;

    for (int active_event_supporter_index = 0; active_event_supporter_index < active_event_supporters_.Count; ++active_event_supporter_index)
    {
      active_event_supporters_[active_event_supporter_index].NotifyPlaceLevelsFinished(finished_place);
    }


    pState = HFSMProceduralEventState.PushingToHFSM;
    NarrativeEventTranslatorUtility.Push_PlaceLevelsFinished_Notification(hfsm_, finished_place);
    // finished_place is not attached to the plain event; only the translated notification above
    // carries it.
    hfsm_.PushEvent(EventCodeEnum.PlaceLevelsFinished, null);
    pState = HFSMProceduralEventState.PostPushingToHFSM;


    for (int active_event_supporter_index = 0; active_event_supporter_index < active_event_supporters_.Count; ++active_event_supporter_index)
    {
      active_event_supporters_[active_event_supporter_index].NotifyPlaceLevelsFinished(finished_place);
    }

    pState = HFSMProceduralEventState.None;
  }

  /// <summary>
  /// Place and finish reason reach the HFSM only through the translated notification; no plain
  /// event code is pushed.
  /// </summary>
  public override void NotifySessionEndButtonClicked(MortaPlacesEnum place, GameRunFinishReasonEnum run_finish_reason)
  {
    pState = HFSMProceduralEventState.PrePushingToHFSM;

    for (int active_event_supporter_index = 0; active_event_supporter_index < active_event_supporters_.Count; ++active_event_supporter_index)
    {
      active_event_supporters_[active_event_supporter_index].NotifySessionEndButtonClicked(place, run_finish_reason);
    }


    pState = HFSMProceduralEventState.PushingToHFSM;
    NarrativeEventTranslatorUtility.Push_SessionEndButtonClicked_Notification(hfsm_, place, run_finish_reason);
    pState = HFSMProceduralEventState.PostPushingToHFSM;


    for (int active_event_supporter_index = 0; active_event_supporter_index < active_event_supporters_.Count; ++active_event_supporter_index)
    {
      active_event_supporters_[active_event_supporter_index].NotifySessionEndButtonClicked(place, run_finish_reason);
    }

    pState = HFSMProceduralEventState.None;
  }

  /// <summary>
  /// contents is one shared array for both passes and the push, so element changes a supporter
  /// makes in phase one are visible to the HFSM and to phase two.
  /// </summary>
  public override void NotifyDeliverMessage(object[] contents)
  {
    pState = HFSMProceduralEventState.PrePushingToHFSM;

    for (int active_event_supporter_index = 0; active_event_supporter_index < active_event_supporters_.Count; ++active_event_supporter_index)
    {
      active_event_supporters_[active_event_supporter_index].NotifyDeliverMessage(contents);
    }


    pState = HFSMProceduralEventState.PushingToHFSM;
    NarrativeEventTranslatorUtility.Push_DeliverMessage_Notification(hfsm_, contents);
    pState = HFSMProceduralEventState.PostPushingToHFSM;


    for (int active_event_supporter_index = 0; active_event_supporter_index < active_event_supporters_.Count; ++active_event_supporter_index)
    {
      active_event_supporters_[active_event_supporter_index].NotifyDeliverMessage(contents);
    }

    pState = HFSMProceduralEventState.None;
  }

  public override void NotifyEnteringHomeInitialState()
  {
    // base runs first, while pState is still None, so whatever the base class does happens outside
    // the three phases.
    base.NotifyEnteringHomeInitialState();

    pState = HFSMProceduralEventState.PrePushingToHFSM;

    for (int active_event_supporter_index = 0; active_event_supporter_index < active_event_supporters_.Count; ++active_event_supporter_index)
    {
      active_event_supporters_[active_event_supporter_index].NotifyEnteringHomeInitialState();
    }


    pState = HFSMProceduralEventState.PushingToHFSM;
    NarrativeEventTranslatorUtility.Push_EnteringHomeInitialState_Notification(hfsm_);
    hfsm_.PushEvent(EventCodeEnum.EnteringHomeInitialState, null);
    pState = HFSMProceduralEventState.PostPushingToHFSM;


    for (int active_event_supporter_index = 0; active_event_supporter_index < active_event_supporters_.Count; ++active_event_supporter_index)
    {
      active_event_supporters_[active_event_supporter_index].NotifyEnteringHomeInitialState();
    }

    pState = HFSMProceduralEventState.None;
  }

  /// <summary>
  /// Also pushes EventCodeEnum.BeforeLoadingHome after the translated notification, both during
  /// PushingToHFSM.
  /// </summary>
  public override void NotifyBeforeLoadingHome()
  {
    pState = HFSMProceduralEventState.PrePushingToHFSM;

    for (int active_event_supporter_index = 0; active_event_supporter_index < active_event_supporters_.Count; ++active_event_supporter_index)
    {
      active_event_supporters_[active_event_supporter_index].NotifyBeforeLoadingHome();
    }


    pState = HFSMProceduralEventState.PushingToHFSM;
    NarrativeEventTranslatorUtility.Push_BeforeLoadingHome_Notification(hfsm_);
    hfsm_.PushEvent(EventCodeEnum.BeforeLoadingHome, null);
    pState = HFSMProceduralEventState.PostPushingToHFSM;


    for (int active_event_supporter_index = 0; active_event_supporter_index < active_event_supporters_.Count; ++active_event_supporter_index)
    {
      active_event_supporters_[active_event_supporter_index].NotifyBeforeLoadingHome();
    }

    pState = HFSMProceduralEventState.None;
  }

  /// <summary>
  /// Only the translated notification reaches the HFSM, and this class has no dormant override for
  /// morning start.
  /// </summary>
  public override void NotifyHomeMorningStarted()
  {
    pState = HFSMProceduralEventState.PrePushingToHFSM;

    for (int active_event_supporter_index = 0; active_event_supporter_index < active_event_supporters_.Count; ++active_event_supporter_index)
    {
      active_event_supporters_[active_event_supporter_index].NotifyHomeMorningStarted();
    }


    pState = HFSMProceduralEventState.PushingToHFSM;
    NarrativeEventTranslatorUtility.Push_HomeMorningStarted_Notification(hfsm_);
    pState = HFSMProceduralEventState.PostPushingToHFSM;


    for (int active_event_supporter_index = 0; active_event_supporter_index < active_event_supporters_.Count; ++active_event_supporter_index)
    {
      active_event_supporters_[active_event_supporter_index].NotifyHomeMorningStarted();
    }

    pState = HFSMProceduralEventState.None;
  }

  /// <summary>
  /// PEHomeCutsceneState overrides the matching state method and starts its cutscene when state
  /// equals its play_time_.
  /// </summary>
  public override void NotifyBeforeHomeDayPassStateSet(DayPassSequenceStateEnum state)
  {
    pState = HFSMProceduralEventState.PrePushingToHFSM;

    for (int active_event_supporter_index = 0; active_event_supporter_index < active_event_supporters_.Count; ++active_event_supporter_index)
    {
      active_event_supporters_[active_event_supporter_index].NotifyBeforeHomeDayPassStateSet(state);
    }


    pState = HFSMProceduralEventState.PushingToHFSM;
    NarrativeEventTranslatorUtility.Push_BeforeHomeDayPassStateSet_Notification(hfsm_, state);
    pState = HFSMProceduralEventState.PostPushingToHFSM;


    for (int active_event_supporter_index = 0; active_event_supporter_index < active_event_supporters_.Count; ++active_event_supporter_index)
    {
      active_event_supporters_[active_event_supporter_index].NotifyBeforeHomeDayPassStateSet(state);
    }

    pState = HFSMProceduralEventState.None;
  }

  /// <summary>
  /// Passes the start screen state through translation only; no plain event code is pushed.
  /// </summary>
  public override void NotifyBeforeHomeStartScreenStateSet(StartScreenStateEnum state)
  {
    pState = HFSMProceduralEventState.PrePushingToHFSM;

    for (int active_event_supporter_index = 0; active_event_supporter_index < active_event_supporters_.Count; ++active_event_supporter_index)
    {
      active_event_supporters_[active_event_supporter_index].NotifyBeforeHomeStartScreenStateSet(state);
    }


    pState = HFSMProceduralEventState.PushingToHFSM;
    NarrativeEventTranslatorUtility.Push_BeforeHomeStartScreenStateSet_Notification(hfsm_, state);
    pState = HFSMProceduralEventState.PostPushingToHFSM;


    for (int active_event_supporter_index = 0; active_event_supporter_index < active_event_supporters_.Count; ++active_event_supporter_index)
    {
      active_event_supporters_[active_event_supporter_index].NotifyBeforeHomeStartScreenStateSet(state);
    }

    pState = HFSMProceduralEventState.None;
  }

  /// <summary>
  /// Same three phases with the scene package of the menu being entered; no plain event code.
  /// </summary>
  public override void NotifyEnteringMortaMenu(ScenePackage scene_package)
  {
    pState = HFSMProceduralEventState.PrePushingToHFSM;

    for (int active_event_supporter_index = 0; active_event_supporter_index < active_event_supporters_.Count; ++active_event_supporter_index)
    {
      active_event_supporters_[active_event_supporter_index].NotifyEnteringMortaMenu(scene_package);
    }


    pState = HFSMProceduralEventState.PushingToHFSM;
    NarrativeEventTranslatorUtility.Push_EnteringMortaMenu_Notification(hfsm_, scene_package);
    pState = HFSMProceduralEventState.PostPushingToHFSM;


    for (int active_event_supporter_index = 0; active_event_supporter_index < active_event_supporters_.Count; ++active_event_supporter_index)
    {
      active_event_supporters_[active_event_supporter_index].NotifyEnteringMortaMenu(scene_package);
    }

    pState = HFSMProceduralEventState.None;
  }

  /// <summary>
  /// Active events hear of leaving home here, while dormant ones get DormantNotifyLeavingHome and
  /// only run an activation check.
  /// </summary>
  public override void NotifyLeavingHome()
  {
    pState = HFSMProceduralEventState.PrePushingToHFSM;

    for (int active_event_supporter_index = 0; active_event_supporter_index < active_event_supporters_.Count; ++active_event_supporter_index)
    {
      active_event_supporters_[active_event_supporter_index].NotifyLeavingHome();
    }


    pState = HFSMProceduralEventState.PushingToHFSM;
    NarrativeEventTranslatorUtility.Push_LeavingHome_Notification(hfsm_);
    pState = HFSMProceduralEventState.PostPushingToHFSM;


    for (int active_event_supporter_index = 0; active_event_supporter_index < active_event_supporters_.Count; ++active_event_supporter_index)
    {
      active_event_supporters_[active_event_supporter_index].NotifyLeavingHome();
    }

    pState = HFSMProceduralEventState.None;
  }

  /// <summary>
  /// entities is one shared list: supporters in phase one, HFSM states and supporters in phase two
  /// each see earlier additions. For example, PEAddHomeEntityState with entities_ {A, B} turns an
  /// incoming {B} into {B, A}.
  /// </summary>
  public override void NotifyLoadingHomeEntities(List<EntityEnum> entities)
  {
    pState = HFSMProceduralEventState.PrePushingToHFSM;

    for (int active_event_supporter_index = 0; active_event_supporter_index < active_event_supporters_.Count; ++active_event_supporter_index)
    {
      active_event_supporters_[active_event_supporter_index].NotifyLoadingHomeEntities(entities);
    }


    pState = HFSMProceduralEventState.PushingToHFSM;
    NarrativeEventTranslatorUtility.Push_LoadingHomeEntities_Notification(hfsm_, entities);
    // The only plain event in this class pushed with a payload; it hands the same entities list to
    // states keyed on LoadingHomeEntities.
    hfsm_.PushEvent(EventCodeEnum.LoadingHomeEntities, entities);
    pState = HFSMProceduralEventState.PostPushingToHFSM;


    for (int active_event_supporter_index = 0; active_event_supporter_index < active_event_supporters_.Count; ++active_event_supporter_index)
    {
      active_event_supporters_[active_event_supporter_index].NotifyLoadingHomeEntities(entities);
    }

    pState = HFSMProceduralEventState.None;
  }

  /// <summary>
  /// players is the same list object in both passes and the push, so any changes made to it
  /// accumulate across them.
  /// </summary>
  public override void NotifyShowingCharacterSelectMenu(List<PlayerCharacterEnum> players)
  {
    pState = HFSMProceduralEventState.PrePushingToHFSM;

    for (int active_event_supporter_index = 0; active_event_supporter_index < active_event_supporters_.Count; ++active_event_supporter_index)
    {
      active_event_supporters_[active_event_supporter_index].NotifyShowingCharacterSelectMenu(players);
    }


    pState = HFSMProceduralEventState.PushingToHFSM;
    NarrativeEventTranslatorUtility.Push_ShowingCharacterSelectMenu_Notification(hfsm_, players);
    pState = HFSMProceduralEventState.PostPushingToHFSM;


    for (int active_event_supporter_index = 0; active_event_supporter_index < active_event_supporters_.Count; ++active_event_supporter_index)
    {
      active_event_supporters_[active_event_supporter_index].NotifyShowingCharacterSelectMenu(players);
    }

    pState = HFSMProceduralEventState.None;
  }

  /// <summary>
  /// Each entry pairs a place with an action; the list is shared, so entries added or removed in
  /// one phase are seen by the later ones.
  /// </summary>
  public override void NotifyShowingNextMortaMenuPlaces(List<Pair<MortaPlacesEnum, System.Action>> places)
  {
    pState = HFSMProceduralEventState.PrePushingToHFSM;

    for (int active_event_supporter_index = 0; active_event_supporter_index < active_event_supporters_.Count; ++active_event_supporter_index)
    {
      active_event_supporters_[active_event_supporter_index].NotifyShowingNextMortaMenuPlaces(places);
    }


    pState = HFSMProceduralEventState.PushingToHFSM;
    NarrativeEventTranslatorUtility.Push_ShowingNextMortaMenuPlaces_Notification(hfsm_, places);
    pState = HFSMProceduralEventState.PostPushingToHFSM;


    for (int active_event_supporter_index = 0; active_event_supporter_index < active_event_supporters_.Count; ++active_event_supporter_index)
    {
      active_event_supporters_[active_event_supporter_index].NotifyShowingNextMortaMenuPlaces(places);
    }

    pState = HFSMProceduralEventState.None;
  }

  /// <summary>
  /// active_objectives is a shared list of strings, so each phase can append objectives that later
  /// phases and the caller then hold.
  /// </summary>
  public override void NotifyGettingActiveObjectives(List<string> active_objectives)
  {
    pState = HFSMProceduralEventState.PrePushingToHFSM;

    for (int active_event_supporter_index = 0; active_event_supporter_index < active_event_supporters_.Count; ++active_event_supporter_index)
    {
      active_event_supporters_[active_event_supporter_index].NotifyGettingActiveObjectives(active_objectives);
    }


    pState = HFSMProceduralEventState.PushingToHFSM;
    NarrativeEventTranslatorUtility.Push_GettingActiveObjectives(hfsm_, active_objectives);
    pState = HFSMProceduralEventState.PostPushingToHFSM;


    for (int active_event_supporter_index = 0; active_event_supporter_index < active_event_supporters_.Count; ++active_event_supporter_index)
    {
      active_event_supporters_[active_event_supporter_index].NotifyGettingActiveObjectives(active_objectives);
    }

    pState = HFSMProceduralEventState.None;
  }

  public override void NotifyGettingMentalTextPackage(ActiveMentalTextPackageContainer package_container)
  {
    // base runs before phase one, as in NotifyEnteringHomeInitialState, so pState is None during
    // it.
    base.NotifyGettingMentalTextPackage(package_container);

    pState = HFSMProceduralEventState.PrePushingToHFSM;

    for (int active_event_supporter_index = 0; active_event_supporter_index < active_event_supporters_.Count; ++active_event_supporter_index)
    {
      active_event_supporters_[active_event_supporter_index].NotifyGettingMentalTextPackage(package_container);
    }


    pState = HFSMProceduralEventState.PushingToHFSM;
    NarrativeEventTranslatorUtility.Push_GettingMentalTextPackage(hfsm_, package_container);
    pState = HFSMProceduralEventState.PostPushingToHFSM;


    for (int active_event_supporter_index = 0; active_event_supporter_index < active_event_supporters_.Count; ++active_event_supporter_index)
    {
      active_event_supporters_[active_event_supporter_index].NotifyGettingMentalTextPackage(package_container);
    }

    pState = HFSMProceduralEventState.None;
  }

  /// <summary>
  /// A dormant event only checks activation; nothing is pushed to the HFSM or sent to supporters.
  /// </summary>
  public override void DormantNotifyBeforeLoadingScene(ScenePackage scene_package)
  {
    CheckForActivation(null, ActivationCheckTime.BeforeLoadingScene);
  }

  /// <summary>
  /// SollaDor calls this notification when the procedural narrative events' state is 'Dormant'.
  /// This function checks if the procedural event should be activated.
  /// </summary>
  public override void DormantNotifyCreatingMatrix(LevelDesignParameters level_design_parameters, ScenePackage scene_package, LevelDesigner level_designer)
  {
    // The only activation check that receives level design parameters; the others pass null.
    CheckForActivation(level_design_parameters, ActivationCheckTime.CreatingMatrix);
  }

  public override void DormantNotifyBeforeStartingPlaceLevels(ScenePackage scene_package)
  {
    CheckForActivation(null, ActivationCheckTime.BeforeStartingPlaceLevels);
  }

  public override void DormantNotifyEnteringHomeInitialState()
  {
    // base runs before the activation check.
    base.DormantNotifyEnteringHomeInitialState();

    CheckForActivation(null, ActivationCheckTime.EnteringHomeInitialState);
  }

  public override void DormantNotifyBeforeLoadingHome()
  {
    CheckForActivation(null, ActivationCheckTime.BeforeLoadingHome);
  }

  public override void DormantNotifyLeavingHome()
  {
    CheckForActivation(null, ActivationCheckTime.LeavingHome);
  }

  /// <summary>
  /// Pushes NextState with no payload through pHFSM, the same component as hfsm_;
  /// PEHomeCutsceneState pushes this code itself from its cutscene callback.
  /// </summary>
  public void GotoNextState()
  {
    pHFSM.PushEvent(EventCodeEnum.NextState, null);
  }


  /// <summary>
  /// Checks if it's time to run, if the procedural event should be activated.
  /// </summary>
  /// <param name="level_design_parameters"></param>
  /// <param name="current_time"></param>
  private void CheckForActivation(LevelDesignParameters level_design_parameters, ActivationCheckTime current_time)
  {
    // activation_condition_ decides from the event, the check time and, only at CreatingMatrix,
    // the level design parameters; a false result returns without activating.
    if (!activation_condition_.Check(this, current_time, level_design_parameters))
      return;

    // If all conditions are satisfied, activate the procedural event.
    ProceduralNarrativeUtility.Activate(this);
  }

  /// <summary>
  /// InitializeHFSM runs after base.Created and before after_created_ is invoked, so listeners of
  /// that event find the HFSM already initialized.
  /// </summary>
  public override void Created()
  {
    base.Created();

    hfsm_.InitializeHFSM();

    after_created_.InvokeEvent(this, this);
  }

  protected override void Loaded()
  {
    // Loaded does not call InitializeHFSM; it only runs base.Loaded and then invokes
    // after_loaded_.
    base.Loaded();

    after_loaded_.InvokeEvent(this, this);
  }

  /// <summary>
  /// Every entry must implement IActiveNarrativeEventSupporter: one that does not is stored as null
  /// by the as cast, and the Notify loops would then throw a NullReferenceException on it.
  /// </summary>
  protected void Awake()
  {
    active_event_supporters_ = new List<IActiveNarrativeEventSupporter>();

    for (int component_index = 0; component_index < active_event_supporter_components_.Count; ++component_index)
      active_event_supporters_.Add(active_event_supporter_components_[component_index] as IActiveNarrativeEventSupporter);
  }

  /// <summary>
  /// Read-only access to hfsm_ for other code, as used by GotoNextState.
  /// </summary>
  public ZenraRen.HFSMComponent pHFSM {get {return hfsm_;}}

  /// <summary>
  /// None outside Notify calls; inside one it moves through PrePushingToHFSM, PushingToHFSM and
  /// PostPushingToHFSM, then back to None.
  /// </summary>
  public HFSMProceduralEventState pState {get; private set;}

  /// <summary>
  /// Value returned by GetName.
  /// </summary>
  [SerializeField]
  private string event_name_;

  /// <summary>
  /// Serialized reference that receives every translated notification and plain event code pushed
  /// by this class.
  /// </summary>
  [MementoField]
  [SerializeField]
  private ZenraRen.HFSMComponent hfsm_;







  [SerializeField]
  //  This is filled in the prefab if the component/s implements IActiveNarrativeEventSupporter.
  private List<MonoBehaviour> active_event_supporter_components_;
  /// <summary>
  /// Runtime view of the components above, built in Awake in the same order; both supporter loops
  /// in each Notify method walk it.
  /// </summary>
  private List<IActiveNarrativeEventSupporter> active_event_supporters_;


  /// <summary>
  /// Tested by CheckForActivation on each dormant notification this class overrides.
  /// </summary>
  [SerializeField]
  private ActivationCondition activation_condition_;


  /// <summary>
  /// Invoked by Created with this event as both sender and argument, after the HFSM is initialized.
  /// </summary>
  [SerializeField]
  [ValrarelEvent(typeof(HFSMProceduralEvent), "sender")]
  private ValrarelEvent after_created_;


  /// <summary>
  /// Invoked by Loaded with this event as sender and argument; unlike after_created_, it follows no
  /// InitializeHFSM call here.
  /// </summary>
  [ValrarelEvent(typeof(HFSMProceduralEvent), "sender")]
  [SerializeField]
  private ValrarelEvent after_loaded_;
}
}
