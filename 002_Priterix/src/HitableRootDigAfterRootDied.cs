/*
 * Plays the Die animation for a root that must go because another root died. It is reached from In
 * Room by DIE_AFTER_ROOT_DIED, and on ANIMATION_END_DONE the HFSM moves on to Roots Destruction,
 * which destroys the root without telling the boss.
 */
using UnityEngine;
using Priterix.Boss.DeadBois;
using ZenraRen;

public class HitableRootDigAfterRootDied : State
{

	HitableRoot root_;

	public HitableRootDigAfterRootDied(){}

	public override void InitializeState ()
	{
		base.InitializeState ();
		root_ = pGameObjectTransform.GetComponent<HitableRoot>();
	}
	
	protected override void Enter (int event_code, object sender, params object[] event_parameters)
	{
	}
	
	protected override void Exit (int event_code, object sender, params object[] event_parameters)
	{
	}
	
	protected override void BeforeFirstUpdate (int event_code, object sender, params object[] event_parameters)
	{
        // Restarts the clip from its start on layer 0.
        root_.animator.Play(Priterix.Boss.DeadBois.HitableRootAnimatorStates.sDie, 0, 0f);
	}
	
	protected override void LateUpdate ()
	{
	}
	
	protected override void Update ()
	{

	}

	
	public override void CheckNotification (object sender, params object[] notification_parameters)
	{

	}

}
