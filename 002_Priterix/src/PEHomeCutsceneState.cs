/*
 * Plays a home cutscene when the day-pass state about to be set equals play_time_, then advances
 * the HFSM, requests a day pass to Morning and clears the home busy flag for this event's GUID.
 */
using System.Collections.Generic;
using Valrarel;
using Priterix.GameManager;
using Priterix.Narrative;
using Priterix.Home;
using Priterix.King;
using Priterix.Player;
using ZenraRen;
using Valrarel.Utilities;
using Priterix.Utilities;

public class PEHomeCutsceneState : HFSMProceduralEventStateBase
{
  protected override string GetActionName()
  {
    return "HomeCutscene";
  }






  [ExposeField]
  private SequenceAsset cutscene_;
  [ExposeField]
  private DayPassSequenceStateEnum play_time_;

  [ExposeField]
  private bool use_last_selected_players_;

  [ExposeField]
  private List<EntityEnum> additional_entities_;






  public override void NotifyBeforeHomeDayPassStateSet(DayPassSequenceStateEnum state)
  {
    if (state == play_time_)
    {
      // Works on a copy so the exposed list does not grow; last selected players already in it are
      // skipped, so additional {A} with players {A, B} gives {A, B}.
      List<EntityEnum> entities = additional_entities_.CloneListNonRecursive();

      if (use_last_selected_players_)
      {
        List<EntityEnum> last_selected_players = GameManagerComponent.sSingleton.GetLastSelectedPlayersEntityEnum();

        for (int entity_index = 0; entity_index < last_selected_players.Count; ++entity_index)
          if (!entities.Contains(last_selected_players[entity_index]))
            entities.Add(last_selected_players[entity_index]);
      }

      Log("Starting home cutscene {0} with additional entities: {1}", cutscene_.name, LogUtility.GetLogReport(additional_entities_));

      // The three steps below run only when StartSequenceAtHome invokes this callback, not at the
      // time of this call.
      CinematicUtility.StartSequenceAtHome(cutscene_, entities, (sequence) =>
        {
          PushEvent(Priterix.SollaDor.EventCodeEnum.NextState, null);
          GameFlowInterface.Scenes.Home.RequestDayPass(DayPassSequenceStateEnum.Morning);

          ProfileDataComponent.sSingleton.SetHomeBusyState(pProceduralEvent.pHandle.pGUID, false);
        }
      );
    }
  }

}
