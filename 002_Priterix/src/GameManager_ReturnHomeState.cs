/*
 * Decides where a return home leads, based on the current mode. In game mode, a scene failure or a
 * main-menu request ends the session as a loss, each with its own message. In any other mode the
 * flow switches to the editor.
 */
using Priterix.GameManager;
using static Priterix.ConstValues;
using Priterix.King;

public class GameManager_ReturnHomeState : ZenraRen.State
{
	public GameManager_ReturnHomeState()
	{
	}

	protected override void Enter(int event_code, object sender, params object[] event_parameters)
	{
		if(GameManagerComponent.sSingleton.pMode == GameModeEnum.GameMode)
		{			
			GameManager_EventsEnum gm_event = (GameManager_EventsEnum)event_code;
			// Events other than these two cases fall through without requesting anything.
			switch(gm_event)
			{
				case GameManager_EventsEnum.SCENE_FAIL:
				{
					GameFlowInterface.Push_SessionEndRequested(GameRunFinishReasonEnum.Lose,
						SessionEndMessages.GetPlayerDiedMessage(), false);
				}break;
				
				case GameManager_EventsEnum.MAIN_MENU:
				{
					GameFlowInterface.Push_SessionEndRequested(GameRunFinishReasonEnum.Lose,
						SessionEndMessages.GetReturningHomeMessage(), false);
				}break;
			}
		}
		else
		{
			GameFlowInterface.Push_EditorMode();
		}
	}
}
