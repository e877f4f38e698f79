/*
 * Death state: while it is active, the enemy takes no physical damage and cannot be pushed, and
 * the die animation is played from its start before the first update. Enter and Exit switch the
 * damage and push flags as a pair, so an enemy that leaves this state gets normal damage and
 * pushing back.
 */
using UnityEngine;
using Valrarel;
using ZenraRen;
using Priterix;
using Priterix.Effect;
using Priterix.Enemy;

public class EnemyDieState : State
{
	protected EnemyBase  pEnemy { get; private set; }
	
	
	public override void  InitializeState()
	{
		base.InitializeState();
		
		pEnemy = pGameObjectTransform.GetComponent<EnemyBase>();
		
		PushComponent  pComponent = pEnemy.GetComponent<PushComponent>();
	}
	
	protected override void  Enter(int event_code, System.Object sender, params System.Object[] event_parameters)
	{
		pEnemy.pHealthComponent.SetPhysicalDamageEnabled(false);
		
		pEnemy.pPushComponent.pIsPushEnabled = false;
	}
	
	protected override void  Exit(int event_code, System.Object sender, params System.Object[] event_parameters)
	{
		pEnemy.pHealthComponent.SetPhysicalDamageEnabled(true);
		
		pEnemy.pPushComponent.pIsPushEnabled = true;
	}

	protected override void  BeforeFirstUpdate(int event_code, System.Object sender, params System.Object[] event_parameters)
	{
		// Set animation
		
		pEnemy.pAnimator.Play(EnemyAnimationStates.sDie, 0, 0);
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
