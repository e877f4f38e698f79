/*
 * Melee attack that lunges the mummy along direction_ by following an animation curve, turning
 * each frame's change in the curve into a speed.
 */
using Priterix.Effect;
using Priterix.Utilities;
using Priterix.Stat;
using UnityEngine;
using Priterix.Enemy;
using ZenraRen;

public class MummyAttackMeleeState : EnemyAttackMeleeState
{
	[ExposeField] AnimationCurve move_curve_;

	private float time_;
	private float distance_ = 1.5f;

	protected override void Enter( int event_code, object sender, params object[] event_parameters )
	{
		base.Enter(event_code, sender, event_parameters);

		this.time_ = 0.0f;
	}

	protected override void Update()
	{
		base.Update();

		// The curve is sampled before and after time advances. The difference times distance_
		// gives this frame's displacement, and dividing by delta time turns it into a speed. For
		// example, a rise of 0.1 means 0.15 units of movement.
		var s = this.move_curve_.Evaluate( this.time_ );

		this.time_ += Time.pEnemy.pDeltaTime;

		var n = this.move_curve_.Evaluate( this.time_ );

		if( Time.pEnemy.pDeltaTime > 0f )
			this.pEnemy.pMovementComponent.AddSpeed( ( n - s )*this.distance_*this.direction_.normalized/Time.pEnemy.pDeltaTime, false );
	}
}
