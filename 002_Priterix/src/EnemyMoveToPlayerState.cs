/*
 * Sends the enemy toward a random waypoint near its target until the target is within the enemy's
 * reach distance. BeforeFirstUpdate rolls the reach distance first, then an offset inside a circle
 * of 0.8 times that distance, then a speed factor. Each update asks the sense component for the
 * vector to that waypoint and moves along it.
 */
using UnityEngine;
using Valrarel;
using ZenraRen;
using Valrarel.Utilities;
using Priterix.Effect;
using Priterix.Enemy;

public class EnemyMoveToPlayerState : State
{
	// Variables
	
	private Vector2  m_targetPointDirection;
	
	protected EnemyBase  pEnemy { get; private set; }
	
	
	public override void  InitializeState()
	{
		base.InitializeState();
		
		pEnemy = pGameObjectTransform.GetComponent<EnemyBase>();
		
		m_targetPointDirection = Vector2.zero;
	}
	
	
	protected override void  Enter(int event_code, System.Object sender, params System.Object[] event_parameters)
	{
		
	}
	
	protected override void  Exit(int event_code, System.Object sender, params System.Object[] event_parameters)
	{
		
	}
	
	protected override void  BeforeFirstUpdate(int event_code, System.Object sender, params System.Object[] event_parameters)
	{
		// Set animation
		
		pEnemy.pAnimator.Play(EnemyAnimationStates.sMove, 0, 0);
		
		// Generate a new random distance
		
		pEnemy.GenerateRandomReachDistance();
		
		// Uses the reach distance generated just above. With reach 5, the offset lies within 4
		// units of the centre.
		m_targetPointDirection = RandomUtility.GetRandomPositionInCircle(pEnemy.pCurrentReachDistance * 0.8f);
		
		// Generate random speed factor
		
		pEnemy.StoreRandomMoveSpeedFactor();
	}
		
	protected override void  Update()
	{
		// We don't care about distance to main player
		// Instead, we go to a predetermined waypoint, and we stop as soon as we hit the player
		// But, we determine that waypoint based on the distance to the main player
		//																			^
		//																			(because we need to keep S distance away from main player)
		Vector2  direction = pEnemy.pEnemySenseComponent.GetVectorToWaypoint((Vector2)pEnemy.transform.position, pEnemy.pCurrentReachDistance, m_targetPointDirection);
		Vector2  distance = pEnemy.pEnemySenseComponent.GetSelectedTargetVector();
		
		Vector2  n_direction = direction.normalized;
		
		// Squared lengths avoid a square root. While the target stays within reach, event 46 is
		// pushed on every update and the enemy neither moves nor turns.
		if (distance.sqrMagnitude <= pEnemy.pCurrentReachDistance * pEnemy.pCurrentReachDistance)
		{
			PushEvent(46);
		}
		else
		{
			pEnemy.pFaceDirectionComponent.SetDirection(n_direction);
			
			pEnemy.pMovementComponent.AddSpeed(pEnemy.GetMoveSpeed() * n_direction, false);
		}
	}
	
	protected override void  LateUpdate()
	{
		
	}
	
	public override void  CheckNotification(System.Object sender, params System.Object[] notification_parameters)
	{
		
	}
}
