/*
 * Pauses the game while the tutorial menu is open. Enter sets the pause flag, shows the menu using
 * a bool from the first event parameter, and pauses the time scale. Exit undoes each of these
 * steps in the same order.
 */
using Priterix.King;
using Priterix.TimeScale;
using Priterix.GameManager;

public class GameManager_TutorialMenuVisibleState : ZenraRen.State
{
	public GameManager_TutorialMenuVisibleState()
	{
	}

	protected override void Enter(int event_code, object sender, params object[] event_parameters)
	{
		GameManagerComponent.sSingleton.SetPauseState(true);
		
		TutorialWindowComponent.sSingleton.ShowMenu((bool)event_parameters[0]);
		
		TimeScaleManagerComponent.sSingleton.PauseGame();
	}

	protected override void Exit(int event_code, object sender, params object[] event_parameters)
	{
		GameManagerComponent.sSingleton.SetPauseState(false);
		
		TutorialWindowComponent.sSingleton.HideMenu();	
			
		TimeScaleManagerComponent.sSingleton.UnpauseGame();
	}	
}
