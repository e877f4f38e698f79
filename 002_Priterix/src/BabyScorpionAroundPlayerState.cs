/*
 * Circling state for the small scorpion. Each frame it turns the enemy-to-target direction a
 * quarter turn to one side, faces that way and moves along it. After a random duration it pushes
 * NotifyBabyScorpionAroundPlayerDone, which the state machine uses to hand over to the attack
 * start. Enter stamps the entry time; BeforeFirstUpdate picks the side and the duration once per
 * entry.
 */
using ZenraRen;
using UnityEngine;
using Priterix.Enemy;
using Priterix.Weapon;

/// <summary>
/// 플레이어 주변 둘러보기 상태
/// </summary>
public class BabyScorpionAroundPlayerState : State
{
	const float kErrorAngle = 90f;

	protected BabyScorpion enemy_;
	private float pEnteringTime { get; set; }

	private float duration_;
	private int left_or_right_;

	public override void InitializeState()
	{
		base.InitializeState();
		enemy_ = pGameObjectTransform.GetComponent<BabyScorpion>();
	}

	protected override void Enter(int event_code, object sender, params object[] event_parameters)
	{
		pEnteringTime = Time.pEnemy.pTime;
	}

	protected override void Exit(int event_code, object sender, params object[] event_parameters)
	{
	}

	protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
	{
		enemy_.pAnimator.Play(EnemyAnimationStates.sMove, 0, 0f);
		enemy_.StoreRandomMoveSpeedFactor();
		duration_ = enemy_.pMoveAroundDuration.GetRandomFloat();

		// 왼쪽 또는 오른쪽을 정한다.
		if (UnityEngine.Random.Range(0, 2) == 0)
			left_or_right_ = -1;
		else
			left_or_right_ = 1;
	}

	protected override void Update()
	{
		// 적에서 플레이어를 바라보는 방향
		Vector2 target_vector = enemy_.pEnemySenseComponent.GetSelectedTargetVector();
		
		float direction_angle = Mathf.Atan2(target_vector.y, target_vector.x);
		float diff_angle = Mathf.PI / 2f;
		// Adds ±π/2 radians, so movement is always perpendicular to the target. For example, a
		// target straight to the right (angle 0) with left_or_right_ = 1 gives π/2, and the
		// scorpion moves straight up.
		float new_angle = direction_angle + left_or_right_ * diff_angle;

		target_vector.Set(Mathf.Cos(new_angle), Mathf.Sin(new_angle));
		target_vector.Normalize();

		enemy_.pFaceDirectionComponent.SetDirection(target_vector);
		enemy_.pMovementComponent.AddSpeed(enemy_.GetMoveSpeed() * target_vector, false);

		// Measured on the enemy clock from the time stamped in Enter, so a duration of 0 ends
		// circling on the first update.
		if (Time.pEnemy.pTime - pEnteringTime >= duration_)
		{
			PushEvent(EVENT.NotifyBabyScorpionAroundPlayerDone);
		}
	}

	protected override void LateUpdate()
	{
	}

	public override void CheckNotification(object sender, params object[] notification_parameters)
	{
	}
}
