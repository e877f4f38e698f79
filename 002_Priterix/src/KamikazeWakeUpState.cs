/*
 * Plays the Kamikaze wake-up animation from its first frame when the state starts. Otherwise it
 * only caches the Kamikaze component, so leaving the state depends on an event raised outside this
 * class.
 */
using UnityEngine;
using ZenraRen;

using Priterix.Enemy;

using Priterix.Utilities;

public class KamikazeWakeUpState : State
{
	Kamikaze enemy_;

	public override void InitializeState()
	{
		base.InitializeState();

		// Looked up once so BeforeFirstUpdate can reuse it. This needs a Kamikaze component on the
		// same object.
		this.enemy_ = this.pGameObjectTransform.GetComponent< Kamikaze >();
	}

	protected override void Enter( int event_code, object sender, params object[] event_parameters )
	{
	}

	protected override void Exit( int event_code, object sender, params object[] event_parameters )
	{
	}

	protected override void BeforeFirstUpdate( int event_code, object sender, params object[] event_parameters )
	{
		this.enemy_.pAnimator.Play( EnemyAnimationStates.Kamikaze.sWakeUp, 0, 0 );
	}

	protected override void Update()
	{
	}

	protected override void LateUpdate()
	{
	}

	public override void CheckNotification( object sender, params object[] notification_parameters )
	{
	}
}
