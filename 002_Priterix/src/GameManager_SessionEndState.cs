/*
 * Ends a run and shows its summary. Enter reads the finish reason, message and skip flag from the
 * event parameters, then asks the game manager to finish the run and report duration, XP gained,
 * healing, kills and floors passed. It passes all of these to the session end window, and Exit
 * hides that window again.
 */
using ZenraRen;
using Priterix.GameManager;
using Priterix.King;
using Priterix.UI;

public class GameManager_SessionEndState : ZenraRen.State
{
	public static GameManager_SessionEndState sSingleton { get; private set; }

	public GameManager_SessionEndState()
	{
	}

	public override void InitializeState()
	{
		// The static instance is published before the base initialisation runs, so it exists as
		// soon as the state machine has initialised this state.
		sSingleton = this;
		base.InitializeState();
	}
	
	protected override void Enter(int event_code, object sender, params object[] event_parameters)
	{
		// The parameters must be exactly [GameRunFinishReasonEnum, string, bool] in this order, or
		// the casts throw.
		GameRunFinishReasonEnum reason = (GameRunFinishReasonEnum)event_parameters[0];
		string message = (string)event_parameters[1];
                bool skip_return = (bool)event_parameters[2];
		
		float duration, gained_XP, total_heal;
		int killed_enemies, passed_floors;
		GameManagerComponent.sSingleton.RunFinished(reason, out duration, out gained_XP,
			out total_heal, out killed_enemies, out passed_floors);
	       SessionEndWindow.sSingleton.Show(reason, message, skip_return, duration, gained_XP, total_heal, killed_enemies, passed_floors);	
	}

	protected override void Exit(int event_code, object sender, params object[] event_parameters)
	{
		SessionEndWindow.sSingleton.Hide();
	}	
}
