/*
 * Bat attack recovery: it plays the attack-end animation, then glides along its current facing.
 * The speed starts at 17 and loses the end-stop acceleration every second. Once the speed reaches
 * zero it pushes NotifyBatAttackEndDone.
 */
using ZenraRen;
using UnityEngine;
using Priterix.Enemy;
using Priterix.Weapon;

/// <summary>
/// 공격 종료 상태
/// </summary>
public class BatAttackEndState : State
{
	Priterix.Enemy.Bat enemy_;
	private float attack_current_speed_;

	public override void InitializeState()
	{
		base.InitializeState();
		enemy_ = pGameObjectTransform.GetComponent<Priterix.Enemy.Bat>();
	}

	protected override void Enter(int event_code, object sender, params object[] event_parameters)
	{
		
	}

	protected override void Exit(int event_code, object sender, params object[] event_parameters)
	{

	}

	protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
	{
		enemy_.pAnimator.Play(EnemyAnimationStates.Bat.sAttackEnd, 0, 0f);

		attack_current_speed_ = 17f;
	}

	protected override void Update()
	{
		// For example, an acceleration of 34 with 0.25 s frames removes 8.5 a frame: 17 → 8.5 → 0,
		// so the event fires on the second frame. It keeps firing every frame until a transition
		// leaves. With zero acceleration the speed never drops.
		attack_current_speed_ -= enemy_.pAttackEndStopAcceleration * Time.pEnemy.pDeltaTime;
		if (attack_current_speed_ > 0f)
		{
			enemy_.pMovementComponent.AddSpeed(attack_current_speed_ * enemy_.pFaceDirectionComponent.pDirectionVector);
		}
		else
		{
			PushEvent((int)Valrarel.EventCode.ECode46);
		}
	}

	protected override void LateUpdate()
	{
	}

	public override void CheckNotification(object sender, params object[] notification_parameters)
	{
	}
}
