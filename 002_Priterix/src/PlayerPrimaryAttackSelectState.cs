/*
 * Routing state that, on entry, immediately pushes the event for primary attack 1 or primary
 * attack 2, depending on player.pNextAttackNumber. The number is set to 1 once at initialization
 * and nothing here changes it afterward. Any value other than 1 selects attack 2.
 */
using UnityEngine;
using ZenraRen;
using Priterix.Player;
using Priterix;
using Priterix.Animation;
using Priterix.Player.Input;

public class PlayerPrimaryAttackSelectState : State {
	
	private PlayerBase player;
	
	public override void InitializeState ()
	{
		base.InitializeState ();
		player = pGameObjectTransform.GetComponent<PlayerBase>();
		player.pNextAttackNumber = 1;
	}
	
	protected override void Enter (int event_code, object sender, params object[] event_parameters)
	{
		if(player.pNextAttackNumber == 1)
		{
			PushEvent((int)Priterix_EventsEnum.Player_PrimaryAttack1); 
		}
		else
		{
			PushEvent((int)Priterix_EventsEnum.Player_PrimaryAttack2); 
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
