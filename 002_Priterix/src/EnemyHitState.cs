/*
 * Hit reaction state. On Enter it turns the enemy to face against the incoming damage direction,
 * then plays the hit animation from its start before the first update. The first event parameter
 * must be a DamageEffect or null. A null skips the turn, while any other type makes the cast
 * throw.
 */
using UnityEngine;
using Valrarel;
using ZenraRen;
using Priterix.Effect;
using Priterix.Enemy;

public class EnemyHitState : State
{
	private EnemyBase  enemy;
	
	
	public override void  InitializeState()
	{
		base.InitializeState();
		
		enemy = pGameObjectTransform.GetComponent<EnemyBase>();
	}
	
	
	protected override void  Enter(int event_code, System.Object sender, params System.Object[] event_parameters)
	{
		DamageEffect  effect = (DamageEffect)event_parameters[0];
		
		if (effect != null)
		{
			enemy.pFaceDirectionComponent.SetDirection(-1.0f * effect.GetDirection());
		}
	}
	
	protected override void  Exit(int event_code, System.Object sender, params System.Object[] event_parameters)
	{
		
	}

	protected override void  BeforeFirstUpdate(int event_code, System.Object sender, params System.Object[] event_parameters)
	{
		// Set animation
		
		enemy.pAnimator.Play(EnemyAnimationStates.sHit, 0, 0);
	}
		
	protected override void  Update()
	{
		
	}
	
	protected override void  LateUpdate()
	{
		
	}
	
	public override void  CheckNotification(System.Object sender, params System.Object[] notification_parameters)
	{
		
	}
}
