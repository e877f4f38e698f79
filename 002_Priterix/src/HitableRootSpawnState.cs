/*
 * First state inside In Room. Before its first update it restarts the root's Spawn animation, and
 * the HFSM moves it to Stand on ANIMATION_END_DONE; its other hooks do nothing.
 */
using UnityEngine;
using Priterix.Boss.DeadBois;
using ZenraRen;

public class HitableRootSpawnState : State
{

	HitableRoot root_;

	public HitableRootSpawnState(){}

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
        // Uses the animator that HitableRoot's creation handler caches, and that handler only
        // builds the HFSM after the animator is set.
        root_.animator.Play(Priterix.Boss.DeadBois.HitableRootAnimatorStates.sSpawn, 0, 0f);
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
