/*
 * Moves the enemy at its move speed in one fixed direction, chosen by the exposed direction_
 * field, and faces it that way on every update. Once duration_ has passed on Time.pEnemy.pTime, it
 * pushes event 46 once. It keeps moving until the state machine leaves the state.
 */
using UnityEngine;
using Valrarel;
using ZenraRen;
using Priterix.Effect;
using Priterix.Enemy;

public class EnemyDirectionalMoveState : State
{
	// FSM variables
	
	[ExposeFieldAttribute]
	private float  duration_;
	
	/// <summary>
	/// Mapped to a unit vector in BeforeFirstUpdate. Any value outside the four listed cases leaves
	/// target_ as it was, which is zero before the first entry, so the enemy would not move.
	/// </summary>
	[ExposeFieldAttribute]
	private Direction  direction_;
	
	// Variables
	
	private Vector2  target_;
	
	/// <summary>
	/// Reset on Enter so each entry pushes the end event exactly once. For example, with duration_
	/// 2 it fires on the first update at least 2 after entry.
	/// </summary>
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
		end_event_pushed_ = false;
	}
	
	protected override void  Exit(int event_code, System.Object sender, params System.Object[] event_parameters)
	{
		
	}

	protected override void  BeforeFirstUpdate(int event_code, System.Object sender, params System.Object[] event_parameters)
	{
		// Set animation
		
		pEnemy.pAnimator.Play(EnemyAnimationStates.sMove, 0, 0);
		
		// Set target
		
		switch (direction_)
		{
			case Direction.up:
				target_ = Vector2.up;
				break;
				
			case Direction.down:
				target_ = Vector2.down;
				break;
				
			case Direction.left:
				target_ = Vector2.left;
				break;
				
			case Direction.right:
				target_ = Vector2.right;
				break;
		}
	}
		
	protected override void  Update()
	{
		pEnemy.pFaceDirectionComponent.SetDirection(target_);
		
		pEnemy.pMovementComponent.AddSpeed(pEnemy.GetMoveSpeed() * target_, false);
		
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
