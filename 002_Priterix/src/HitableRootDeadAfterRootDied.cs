/*
 * Final state of a root removed because another root died: on update it calls Dead, which destroys
 * the root's GameObject.
 */
using UnityEngine;
using Priterix.Boss.DeadBois;
using ZenraRen;

public class HitableRootDeadAfterRootDied : State
{

	HitableRoot root_;

	public HitableRootDeadAfterRootDied(){}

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
		// Unlike HitableRootDeadState, this state makes no OneRootDied call, so this removal is
		// never reported to the DeadBois singleton.
		root_.Dead();
	}

	
	public override void CheckNotification (object sender, params object[] notification_parameters)
	{

	}

}
