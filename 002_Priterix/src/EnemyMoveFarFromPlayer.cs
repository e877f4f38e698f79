/*
 * Moves the enemy directly away from its selected target for a random duration. Unlike
 * EnemyEscapeState, the away direction is recomputed from the target vector on every update, so
 * fleeing and facing follow the target as it moves.
 */
using UnityEngine;
using Valrarel;
using ZenraRen;
using Priterix.Effect;
using Priterix.Enemy;

public class EnemyMoveFarFromPlayer : State
{
	// Variables
	
	private float  m_duration;
	
	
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
		
		// Store random values
		
		pEnemy.StoreRandomMoveSpeedFactor();
		
		m_duration = pEnemy.pMoveDurationRange.GetRandomFloat();
	}
		
	protected override void  Update()
	{
		// Get normalized direction vector
		
		Vector2  direction = -1 * pEnemy.pEnemySenseComponent.GetSelectedTargetVector().normalized;
		
		// Set face direction
		
		pEnemy.pFaceDirectionComponent.SetDirection(direction);
		
		pEnemy.pMovementComponent.AddSpeed(pEnemy.GetMoveSpeed() * direction, false);
		
		// The test is strictly greater than, so the event first goes out on an update after more
		// than m_duration has passed. It is then pushed again on each later update until the state
		// is left.
		if (Time.pEnemy.pTime - pEnteringTime > m_duration)
			PushEvent(46);
	}
	
	protected override void  LateUpdate()
	{
		
	}
	
	public override void  CheckNotification(System.Object sender, params System.Object[] notification_parameters)
	{
		
	}
}
