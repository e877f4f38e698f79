/*
 * Die state for a root hit by the attacker. Before its first update it restarts the Die animation
 * from its start, then waits; the HFSM moves to the Dead state when ANIMATION_END_DONE arrives.
 */
using UnityEngine;
using Priterix.Boss.DeadBois;
using ZenraRen;

public class HitableRootDieState : State
{

	HitableRoot root_;

	public HitableRootDieState(){}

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
        // Layer 0 with normalized time 0 restarts the clip, even if Die was already playing.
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
