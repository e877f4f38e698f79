/*
 * Rest period for the mummy. It plays the stand animation, waits a random duration drawn from the
 * mummy's cooldown, then pushes event 46 so the state machine can move on.
 */
using Priterix.Enemy;

using Priterix.Utilities;

using ZenraRen;

using UnityEngine;


internal class MummyCooldownState : EnemyStandState
{
	private Mummy enemy_;

	private float duration_;
	private float pEnteringTime{ get; set; }

	public override void InitializeState()
	{
		base.InitializeState();

		this.enemy_ = this.pGameObjectTransform.GetComponent< Mummy >();
	}

	public override void CheckNotification( object sender, params object[] notification_parameters )
	{
	}

	protected override void Enter( int event_code, object sender, params object[] event_parameters )
	{
		// The entry time is recorded on the enemy clock. The base Enter is not called.
		pEnteringTime = Time.pEnemy.pTime;
	}

	protected override void Exit( int event_code, object sender, params object[] event_parameters )
	{
	}

	protected override void BeforeFirstUpdate( int event_code, object sender, params object[] event_parameters )
	{
		this.pEnemy.pAnimator.Play( EnemyAnimationStates.sStand, 0, 0 );

		// The duration is drawn anew on each entry, so consecutive rests can differ.
		this.duration_ = enemy_.pCoolDown.GetRandomFloat();
	}

	protected override void Update()
	{
		// Elapsed enemy time is checked every frame. A duration of 0 fires on the first update,
		// and the event is pushed again on each update while the state stays active.
		if( Time.pEnemy.pTime - pEnteringTime >= this.duration_ )
		{
			PushEvent( 46 );
		}
	}

	protected override void LateUpdate()
	{
	}
}
