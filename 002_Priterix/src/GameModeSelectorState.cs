/*
 * Dispatches entry to one of two configured events, chosen by the current game mode. The original
 * sender and parameters are forwarded unchanged.
 */
using ZenraRen;
using Priterix.GameManager;

public class GameModeSelectorState : State
{
	/// <summary>
	/// Both target events are set through [ExposeField] and not in code.
	/// </summary>
	[ExposeField]
	private GameManager_EventsEnum game_mode_event_;
	[ExposeField] 
	private GameManager_EventsEnum editor_mode_event_;

	public GameModeSelectorState()
	{
	}
	
	protected override void Enter(int event_code, object sender, params object[] event_parameters)
	{
		if(GameManagerComponent.sSingleton.pMode == GameModeEnum.GameMode)
		{
			PushEvent((int)game_mode_event_, sender, event_parameters); 
		}
		else
		{
			PushEvent((int)editor_mode_event_, sender, event_parameters); 
		}
	}
}
