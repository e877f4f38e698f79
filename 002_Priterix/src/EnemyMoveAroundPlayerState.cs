/*
 * Circles the enemy around its selected target for a random duration. Each update turns the target
 * vector 90 degrees to the left or right and moves and faces along it; the side is picked once per
 * entry. The speed factor, duration_ and side are rolled in BeforeFirstUpdate. Once duration_ has
 * passed, event 46 is pushed on each update.
 */
using UnityEngine;
using Valrarel;
using ZenraRen;
using Priterix.Effect;
using Priterix.Enemy;

public class EnemyMoveAroundPlayerState : State
{
	private const float  kErrorAngle = 90.0f;
	
	// Variables
	
	private float  duration_;
	
	private int  left_or_right_;
	
	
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
		
		duration_ = pEnemy.pMoveDurationRange.GetRandomFloat();
		
		// Random.Range with int arguments excludes the upper bound, so this yields 0 or 1 with
		// equal chance.
		if (Random.Range(0, 2) == 0)
			left_or_right_ = -1;
		else
			left_or_right_ = 1;
	}
		
	protected override void  Update()
	{
		Vector2  direction = pEnemy.pEnemySenseComponent.GetSelectedTargetVector();
		
		float  radians = Mathf.Atan2(direction.y, direction.x);
		float  flip_radians = Mathf.PI / 2; // 90 degrees
		// Example: a target vector of (1, 0) gives 0 radians. With left_or_right_ 1 the heading
		// becomes pi/2, direction (0, 1); with -1 it becomes (0, -1).
		float  random_radians = radians + (left_or_right_ * flip_radians);
		
		direction.Set(Mathf.Cos(random_radians), Mathf.Sin(random_radians));
		direction.Normalize();
		
		pEnemy.pFaceDirectionComponent.SetDirection(direction);
		
		pEnemy.pMovementComponent.AddSpeed(pEnemy.GetMoveSpeed() * direction, false);
		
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
