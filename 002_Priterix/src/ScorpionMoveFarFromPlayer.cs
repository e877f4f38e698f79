/*
 * Backs the scorpion away from its selected target. Each update it faces the target and adds speed
 * in the opposite direction. Once more than duration_ has passed since Enter, measured on
 * Time.pEnemy.pTime, it pushes 37.
 */
using UnityEngine;
using ZenraRen;

public class ScorpionMoveFarFromPlayer : State
{
	float duration_;

	protected Priterix.Boss.ScorpionKing pEnemy{get; private set;}
	float pEnteringTime{get;set;}

	public override void InitializeState()
	{
		base.InitializeState();

		// The ScorpionKing component is looked up once here and reused by every later callback.
		pEnemy = pGameObjectTransform.GetComponent<Priterix.Boss.ScorpionKing>();
	}
	
	protected override void Enter(int event_code, object sender,
		params object[] event_parameters)
	{
		pEnteringTime = Time.pEnemy.pTime;

	}
	
	protected override void Exit(int event_code, object sender,
		params object[] event_parameters)
	{
	}
	
	protected override void BeforeFirstUpdate(int event_code,
			object sender,
			params object[] event_parameters)
	{
		pEnemy.pAnimator.Play(
			Priterix.Enemy.EnemyAnimationStates.sMove, 0, 0.0f);

		// The random speed factor is stored once per entry, before the first Update calls
		// GetMoveSpeed.
		pEnemy.StoreRandomMoveSpeedFactor();
	}
	
	protected override void Update()
	{
		Vector2 enemy_target_vector_ = pEnemy.pEnemySenseComponent.GetSelectedTargetVector();
		Vector2 normal_ = enemy_target_vector_.normalized;
		pEnemy.pFaceDirectionComponent.SetDirection(normal_);
	
	    // For example, a target vector of (3, 4) normalizes to (0.6, 0.8). Facing is set to (0.6,
	    // 0.8) and speed is added along (-0.6, -0.8) times GetMoveSpeed(). A zero vector
	    // normalizes to zero and adds no speed.
	    pEnemy.pMovementComponent.AddSpeed(-1f * pEnemy.GetMoveSpeed() * normal_, false);

	    if (Time.pEnemy.pTime - pEnteringTime > duration_)
	    {
	    	PushEvent(37);
	    }
	}
	
	protected override void LateUpdate()
	{
	}
	
	public override void CheckNotification(object sender,
		params object[] notification_parameters)
	{
	}

}
