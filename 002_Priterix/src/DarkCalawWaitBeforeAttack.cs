/*
 * Makes a DarkClaw circle its target. Each frame it turns the target direction 90 degrees to one
 * side, faces that way and adds speed along it. The side and the waiting time are picked at random
 * in BeforeFirstUpdate, while the timer starts in Enter. Once the time has passed, an Attack event
 * is pushed.
 */
using System;
using ZenraRen;
using UnityEngine;
using Priterix.Enemy;

/// <summary>
/// A class DarkCalawWaitBeforeAttack.　
/// </summary>
public class DarkCalawWaitBeforeAttack : State
{
	private const float kErrorAngle = 90.0f;
	private float duration_;
	private int left_or_right_;

	public DarkCalawWaitBeforeAttack()
	{ }

	/// <summary>
	/// 自身のコンポーネント取得プロパティ.
	/// </summary>
	protected DarkClaw pEnemy { get; private set; }
	private float pEnteringTime { get; set; }

	public override void InitializeState()
	{
		base.InitializeState();

		pEnemy = pGameObjectTransform.GetComponent<DarkClaw>();
	}

	protected override void Enter(int event_code, object sender, params object[] event_parameters)
	{
		pEnteringTime = Time.pEnemy.pTime;
	}

	protected override void Exit(int event_code, object sender, params object[] event_parameters) { }

	protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
	{
		pEnemy.pAnimator.Play(EnemyAnimationStates.sMove, 0, 0.0f);
		pEnemy.StoreRandomMoveSpeedFactor();

		// 開始時間決定
		duration_ = pEnemy.pWaitBeforAttackTime.GetRandomFloat();

		// The integer overload of Random.Range excludes its upper bound, so this yields 0 or 1 and
		// each side has even odds.
		if (UnityEngine.Random.Range(0, 2) == 0)
		{ left_or_right_ = -1; }
		else
		{ left_or_right_ = 1; }
	}

	protected override void Update()
	{
		// 敵センサからベクトル取得.
		Vector2 target_vector = pEnemy.pEnemySenseComponent.GetSelectedTargetVector();
		// ベクトルから角度を get
		float angle = Mathf.Atan2(target_vector.y, target_vector.x);
		// 90°加算 || 減算
		float error_angle = kErrorAngle * Mathf.Deg2Rad;
		// Example: a target straight to the right gives angle 0, and with left_or_right_ = 1 the
		// result is pi/2, so the enemy moves straight up, sideways to the target.
		float angle_dest = angle + left_or_right_ * error_angle;
		// そのベクトルを更新
		target_vector.Set(Mathf.Cos(angle_dest), Mathf.Sin(angle_dest));
		target_vector.Normalize();
		// 向きを更新.
		pEnemy.pFaceDirectionComponent.SetDirection(target_vector);
		// そっちの方向へ進む
		pEnemy.pMovementComponent.AddSpeed(pEnemy.GetMoveAroundSpeed() * target_vector, false);

		if (Time.pEnemy.pTime - pEnteringTime >= duration_)
		{
			PushEvent((int)Valrarel.Constant.GuardEventState.CHECK_ENEMY_MOVE, null);
		}
	}

	protected override void LateUpdate() { }

	public override void CheckNotification(object sender, params object[] notification_parameters) { }

}
