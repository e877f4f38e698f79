/*
 * Runs the enemy away from its selected target for a random duration. The flight direction is
 * fixed once, in BeforeFirstUpdate, as the reversed normalized target vector, so it does not
 * follow the target afterwards. The speed factor and duration_ are rolled again from the enemy's
 * stored ranges on every entry.
 */
using UnityEngine;
using Valrarel;
using ZenraRen;
using Priterix.Effect;
using Priterix.Enemy;

public class EnemyEscapeState : State
{
	private Vector2  direction_;
	
	private float  duration_;
	
	private float  pEnteringTime { get; set; }
	protected EnemyBase  pEnemy { get; private set; }
	
	
	public override void  InitializeState()
	{
		base.InitializeState();
		
		pEnemy = pGameObjectTransform.GetComponent<EnemyBase>();
	}
	
	
	protected override void  Enter(int event_code, System.Object sender, params System.Object[] event_parameters)
	{
		pEnteringTime = Time.pEnemy.pTime;
	}
	
	protected override void  Exit(int event_code, System.Object sender, params System.Object[] event_parameters)
	{
		
	}

	protected override void  BeforeFirstUpdate(int event_code, System.Object sender, params System.Object[] event_parameters)
	{
		// Set animation
		
		pEnemy.pAnimator.Play(EnemyAnimationStates.sMove, 0, 0);
		
		// The sense check functions as "destination point"; the enemy will try to move away from it
		
		direction_ = -1.0f * pEnemy.pEnemySenseComponent.GetSelectedTargetVector().normalized;
		
		pEnemy.pFaceDirectionComponent.SetDirection(direction_);
		
		// Store random values
		
		pEnemy.StoreRandomMoveSpeedFactor();
		
		duration_ = pEnemy.pMoveDurationRange.GetRandomFloat();
	}
		
	protected override void  Update()
	{
		pEnemy.pMovementComponent.AddSpeed(pEnemy.GetMoveSpeed() * direction_, false);
		
		// Once duration_ has passed, event 46 is pushed on every update until the state is left,
		// and the movement continues meanwhile.
		if (Time.pEnemy.pTime - pEnteringTime >= duration_)
			PushEvent(46);
	}
	
	protected override void  LateUpdate()
	{
		
	}
	
	public override void  CheckNotification(System.Object sender, params System.Object[] notification_parameters)
	{
		
	}
}
