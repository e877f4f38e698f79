/*
 * Chases the enemy's selected target for a random duration, facing and moving along the normalized
 * target vector on each update. The speed factor and duration_ are rolled in BeforeFirstUpdate.
 * After duration_ has passed, event 46 is pushed once, guarded by end_event_pushed_, and the chase
 * continues until the state machine leaves.
 */
using UnityEngine;
using Valrarel;
using ZenraRen;
using Priterix.Effect;
using Priterix.Enemy;
using Priterix;

public class EnemyMoveToTargetState : State
{
	// Variables
	
	private float  duration_;
	
	private bool  end_event_pushed_;
	
	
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
		// Cleared on each entry so that a re-entered state can push its end event again.
		end_event_pushed_ = false;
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
		
		duration_ = pEnemy.pMoveDurationRange.GetRandomFloat();
	}
		
	protected override void  Update()
	{
		// Get normalized direction vector
		
		Vector2  direction = pEnemy.pEnemySenseComponent.GetSelectedTargetVector().normalized;
		
		// Set face direction
		
		pEnemy.pFaceDirectionComponent.SetDirection(direction);
		
		// The unit direction scales the enemy's move speed; a zero target vector normalizes to
		// zero and adds no speed.
		pEnemy.pMovementComponent.AddSpeed(pEnemy.GetMoveSpeed() * direction, false);
		
		if (!end_event_pushed_ && Time.pEnemy.pTime - pEnteringTime >= duration_)
		{
			PushEvent(46);
			end_event_pushed_ = true;
		}
	}
	
	protected override void  LateUpdate()
	{
		
	}
	
	public override void  CheckNotification(System.Object sender, params System.Object[] notification_parameters)
	{
		
	}
}
