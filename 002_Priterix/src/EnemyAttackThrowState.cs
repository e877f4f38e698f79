/*
 * Base for enemy throw states. It feeds ThrowState a start point, a direction and a distance, all
 * computed from the enemy's selected target. BeforeFirstUpdate faces the target and stores the aim
 * vector before it hands over to base.BeforeFirstUpdate.
 */
using UnityEngine;
using Valrarel;
using ZenraRen;
using Priterix.Castle;
using Priterix.Enemy;

public abstract class EnemyAttackThrowState : ThrowState
{
	private Vector2  aimVector;
	private float  aimDistance;
	private RangeValue  m_distanceRange = new RangeValue(0, 10);
	
	protected EnemyBase  pEnemy { get; private set; }
	
	protected override Vector2  pPosition { get { return pEnemy.pTransform.TransformPoint(pThrow.pOffset.GetOffset(pEnemy.pFaceDirectionComponent.GetDirection2())); } }
	
	protected override Vector2  pThrowDirection { get { return aimVector.normalized; } }
	
	protected override RangeValue  pDistanceRange
	{
		get
		{
			float  distance = aimDistance;
			
			// Both ends of the range are set to the aim vector's length before normalization, reusing the
			// m_distanceRange field on every read.
			m_distanceRange.Set(distance, distance);
			
			return m_distanceRange;
		}
	}
	
	
	public override void  InitializeState()
	{
		base.InitializeState();
		
		pEnemy = pGameObjectTransform.GetComponent<EnemyBase>();
	}
	
	protected override void  BeforeFirstUpdate(int event_code, System.Object sender, params System.Object[] event_parameters)
	{
		// Set the player face direction
		
		Vector2  direction = pEnemy.pEnemySenseComponent.GetSelectedTargetVector();
		
		pEnemy.pFaceDirectionComponent.SetDirection(direction);
		
		// Now we choose the aim vector
		
		aimVector = (Vector2)pEnemy.pTransform.position + pEnemy.pEnemySenseComponent.GetSelectedTargetVector() - pPosition;
		
		aimDistance = aimVector.magnitude;
		
		aimVector.Normalize();
		
		// Let the base system throw
		
		base.BeforeFirstUpdate(event_code, sender, event_parameters);
	}
}
