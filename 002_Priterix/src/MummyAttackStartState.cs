/*
 * Wind-up before the mummy attack. It asks the base state to set the face direction during
 * updates, while sliding along the direction captured at the first update, driven by an animation
 * curve.
 */
using Priterix.Enemy;
using UnityEngine;
using ZenraRen;

public class MummyAttackStartState : EnemyAttackStartState
{
	[ExposeField] AnimationCurve move_curve_;

	private Vector2 direction_;
	private float time_;

	protected override void Enter( int event_code, object sender, params object[] event_parameters )
	{
		base.Enter(event_code, sender, event_parameters);

		this.time_ = 0.0f;
	}

	protected override bool pDisableHit{ get { return false; } }

	protected override bool pSetFaceDirectionInUpdate{ get { return true; } }

	protected override void BeforeFirstUpdate( int event_code, object sender, params object[] event_parameters )
	{
		base.BeforeFirstUpdate( event_code, sender, event_parameters );

		// Captured once, so the slide keeps this direction even if facing changes later.
		this.direction_ = this.pEnemy.pFaceDirectionComponent.pDirectionVector;
	}

	protected override void Update()
	{
		base.Update();

		var s = this.move_curve_.Evaluate( this.time_ );

		this.time_ += Time.pEnemy.pDeltaTime;

		var n = this.move_curve_.Evaluate( this.time_ );

		// The curve delta is used as speed directly, with no distance scale, no delta-time
		// division and no normalizing of the direction.
		this.pEnemy.pMovementComponent.AddSpeed( ( n - s )*this.direction_ , false );
	}
}
