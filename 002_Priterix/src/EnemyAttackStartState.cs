/*
 * Begins an enemy attack: plays an attack animation from its start and turns the enemy toward its
 * selected target, either once before the first update or on every update, as
 * pSetFaceDirectionInUpdate decides. When pDisableHit is true, hit animations are switched off on
 * Enter and back on at Exit. EnemyHitCondition reads that switch, so the enemy cannot be sent into
 * a hit while this state runs.
 */
using UnityEngine;
using Valrarel;
using ZenraRen;
using Priterix.Effect;
using Priterix.Castle;
using Priterix.Enemy;

public abstract class EnemyAttackStartState : State
{
	protected EnemyBase  pEnemy { get; private set; }
	
	protected Vector2  pDirection { get; private set; }
	
	protected virtual int  pAnimation { get { return EnemyAnimationStates.sAttackStart; } }
	
	/// <summary>
	/// Read separately in Enter and in Exit, so the hit animation is switched back on only if this
	/// also returns true at exit.
	/// </summary>
	protected abstract bool  pDisableHit { get; }
	
	protected abstract bool  pSetFaceDirectionInUpdate { get; }
	
	
	public override void  InitializeState()
	{
		base.InitializeState();
		
		pEnemy = pGameObjectTransform.GetComponent<EnemyBase>();
	}
	
	protected override void  Enter(int event_code, System.Object sender, params System.Object[] event_parameters)
	{
		if (pDisableHit)
			pEnemy.SetIsHitAnimationEnabled(false);
	}
	
	protected override void  Exit(int event_code, System.Object sender, params System.Object[] event_parameters)
	{
		if (pDisableHit)
			pEnemy.SetIsHitAnimationEnabled(true);
	}
	
	protected override void  BeforeFirstUpdate(int event_code, System.Object sender, params System.Object[] event_parameters)
	{
		// Set animation
		
		pEnemy.pAnimator.Play(pAnimation, 0, 0.0f);
		
		// Facing is fixed here once per entry when updates do not track the target; pDirection
		// then keeps this value for the rest of the state.
		if (!pSetFaceDirectionInUpdate)
		{
			// Now we choose whether enemy hits from left or right
			
			pDirection = pEnemy.pEnemySenseComponent.GetSelectedTargetVector().normalized;
			pEnemy.pFaceDirectionComponent.SetDirection(pDirection);
		}
	}
	
	protected override void  Update()
	{
		if (pSetFaceDirectionInUpdate)
		{
			// Now we choose whether enemy hits from left or right
			
			pDirection = pEnemy.pEnemySenseComponent.GetSelectedTargetVector().normalized;
			pEnemy.pFaceDirectionComponent.SetDirection(pDirection);
		}
	}
	
	protected override void  LateUpdate()
	{
		
	}
	
	public override void  CheckNotification(System.Object sender, params System.Object[] notification_parameters)
	{
		
	}
}
