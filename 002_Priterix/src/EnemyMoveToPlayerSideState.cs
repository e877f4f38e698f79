/*
 * Sends the enemy to a point beside its target and stops it there. BeforeFirstUpdate picks one of
 * two angle slices at random and keeps only the unit direction of a random point in it, then rolls
 * a new reach distance and speed factor. Each update steers toward a waypoint that the sense
 * component builds from 0.9 times the reach distance along that direction. Event 46 is pushed once
 * the enemy is within reach and either off to the side of the target or well inside reach.
 */
using UnityEngine;
using Valrarel;
using ZenraRen;
using Valrarel.Utilities;
using Priterix.Effect;
using Priterix.Enemy;

public class EnemyMoveToPlayerSideState : State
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
		
		// Finds where to go
		if (Random.Range(0, 2) == 0)
		{
			//INSET NORMAL RANGE
			m_targetPointDirection =
				RandomUtility.GetRandomPositionInCircleSlice(
					pEnemy.pCurrentReachDistance,
					new RangeValue(0, 1f),
					-1.134464f, 0.9599311f
				);
		}
		else
		{
			//INSET NORMAL RANGE
			m_targetPointDirection =
				RandomUtility.GetRandomPositionInCircleSlice(
					pEnemy.pCurrentReachDistance,
					new RangeValue(0, 1f),
					2.1816616f, 4.276057f
				);
		}
		// Only the direction is kept, so the radius passed above, which is the reach distance
		// before it is rolled again below, does not change the waypoint.
		m_targetPointDirection.Normalize();
		
		// Generate a new random distance
		
		pEnemy.GenerateRandomReachDistance();
		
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
		
		Vector2  direction = pEnemy.pEnemySenseComponent.GetVectorToWaypoint((Vector2)pEnemy.transform.position, pEnemy.pCurrentReachDistance, pEnemy.pCurrentReachDistance * m_targetPointDirection * 0.9f);
		Vector2  distance = pEnemy.pEnemySenseComponent.GetSelectedTargetVector();
		
		Vector2  n_direction = direction.normalized;
		
		// Vector2.Angle is unsigned, from 0 to 180. The target counts as sideways when its vector
		// is more than 30 degrees from straight down and more than 20 from straight up. The second
		// test means a distance of at most reach over root two: with reach 4, the enemy stops at a
		// squared distance of 8 or less, about 2.83 units, from any angle.
		if (distance.sqrMagnitude <= pEnemy.pCurrentReachDistance * pEnemy.pCurrentReachDistance)
		{
			// Check if we're in sideways, or if we're just close to the player
			if ((Mathf.Abs(Vector3.Angle(distance, Vector2.down)) > 30 && Mathf.Abs(Vector2.Angle(distance, Vector2.up)) > 20)
				|| distance.sqrMagnitude <= pEnemy.pCurrentReachDistance * pEnemy.pCurrentReachDistance / 2.0f)
			{
				PushEvent(46);
				return;
			}
		}
		
		// Reached only while still moving; after the event is pushed, this update neither turns
		// nor moves the enemy.
		pEnemy.pFaceDirectionComponent.SetDirection(n_direction);
		// Apply movement

		pEnemy.pMovementComponent.AddSpeed(pEnemy.GetMoveSpeed() * n_direction, false);
	}
	
	protected override void  LateUpdate()
	{
		
	}
	
	public override void  CheckNotification(System.Object sender, params System.Object[] notification_parameters)
	{
		
	}
}
