/*
 * Idle state of a root that has finished spawning. It restarts the Stand animation once, then
 * stays until In Room is left by an attacker hit or a die-after-root-died event.
 */
using UnityEngine;
using Priterix.Boss.DeadBois;
using ZenraRen;

public class HitableRootStandState : State
{

	HitableRoot root_;

	public HitableRootStandState(){}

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
        // Time 0 on layer 0 means each re-entry, for example through Spawn after RESPAWN, starts
        // Stand from its first frame.
        root_.animator.Play(Priterix.Boss.DeadBois.HitableRootAnimatorStates.sStand, 0, 0f);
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
