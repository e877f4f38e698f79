/*
 * Wind-up before a random jelly hop. It plays the same jump-start animation as JellyJumpStart but
 * leaves the facing unchanged, because JellyRandomJumpState sets the direction later.
 */
using UnityEngine;
using ZenraRen;
using Valrarel.Data;
using Valrarel.Handle;
using Priterix.Effect;
using Priterix.Enemy;
using Priterix.Weapon;


public class JellyRandomJumpStartState : State
{
	private Priterix.Enemy.Jelly enemy_;

	public override void InitializeState ()
	{
		base.InitializeState();

		// Cached here because BeforeFirstUpdate needs the Jelly; if the component is missing, that
		// call throws.
		enemy_ = pGameObjectTransform.GetComponent<Priterix.Enemy.Jelly>();
	}

	protected override void Enter (int event_code, object sender, params object[] event_parameters)
	{

	}

	protected override void Exit (int event_code, object sender, params object[] event_parameters)
	{
	}

	protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
	{
		// Layer 0 from normalized time 0, so the wind-up restarts on every entry.
		enemy_.pAnimator.Play(EnemyAnimationStates.sJumpStart, 0, 0.0f);
	}

	protected override void Update ()
	{

	}

	protected override void LateUpdate ()
	{
		
	}
	
	public override void CheckNotification(object sender, params object[] notification_parameters)
	{
		
	}
}
