/*
 * Branch state that picks which slide attack the DeadBois boss performs. On entry it asks the boss
 * for the next attack number and at once pushes the matching event, so its update hooks have
 * nothing to do.
 */
using UnityEngine;
using Valrarel;
using Priterix.Boss.DeadBois;
using ZenraRen;

public class DeadBoisSlideAttackSelectState : State
{
	DeadBois enemy_;

	public DeadBoisSlideAttackSelectState(){}

	public override void InitializeState ()
	{
		base.InitializeState ();
		enemy_ = pGameObjectTransform.GetComponent<DeadBois>();
	}
	
	protected override void Enter (int event_code, object sender, params object[] event_parameters)
	{
		// Only the value 1 selects SLIDE_ATTACK_01; any other number, such as 0 or 2, falls
		// through to SLIDE_ATTACK_02.
		if(enemy_.GetNextAttackNumber() == 1) PushEvent((int)DeadBoisNotificationsEnum.SLIDE_ATTACK_01);
		else PushEvent((int)DeadBoisNotificationsEnum.SLIDE_ATTACK_02);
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
