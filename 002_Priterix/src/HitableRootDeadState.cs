/*
 * Terminal state after the normal die animation: on update it reports the root's death to the
 * DeadBois singleton and then destroys the root's GameObject.
 */
using UnityEngine;
using Priterix.Boss.DeadBois;
using ZenraRen;

public class HitableRootDeadState : State
{

	HitableRoot root_;

	public HitableRootDeadState(){}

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
	}
	
	protected override void LateUpdate ()
	{
	}
	
	protected override void Update ()
	{
		// The boss is told before Dead runs, so OneRootDied receives the root before its
		// GameObject is destroyed.
		DeadBois.sSingleton.OneRootDied(root_);
		root_.Dead();
	}

	
	public override void CheckNotification (object sender, params object[] notification_parameters)
	{

	}

}
