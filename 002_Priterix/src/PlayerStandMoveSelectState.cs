/*
 * Routing state that, on entry, pushes Player_MoveWithNoSprint if the move axis input is active
 * and Player_StandWaiting otherwise, so the next state depends on current input. Its other
 * callbacks do nothing.
 */
using UnityEngine;
using ZenraRen;
using Priterix.Player;
using Priterix;
using Priterix.Animation;
using Priterix.Player.Input;

public class PlayerStandMoveSelectState : State {
	
	private PlayerBase mPlayer;
	
	public override void InitializeState ()
	{
		base.InitializeState ();
		mPlayer = pGameObjectTransform.GetComponent<PlayerBase>();
	}
	
	protected override void Enter (int event_code, object sender, params object[] event_parameters)
	{
		if(mPlayer.pPlayerInputsController.IsMoveAxisInSense)
		{
			PushEvent((int)Priterix_EventsEnum.Player_MoveWithNoSprint); 
		}
		else {
			
			PushEvent((int)Priterix_EventsEnum.Player_StandWaiting); 
		}
	}
	
	protected override void Exit (int event_code, object sender, params object[] event_parameters)
	{
	}
	
	protected override void BeforeFirstUpdate (int event_code, object sender, params object[] event_parameters)
	{


	}
	
	protected override void Update ()
	{

	}
	
	protected override void LateUpdate ()
	{
	}
	
	public override void CheckNotification (object sender, params object[] notification_parameters)
	{

	}
}
