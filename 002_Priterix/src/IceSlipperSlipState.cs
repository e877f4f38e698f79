/*
 * Drives the ice slipper's slide. Each frame it pushes the enemy along a random direction, and it
 * rerolls that direction at a sampled interval. It keeps the slip weapon armed from Enter to Exit
 * and pushes event 46 once a sampled total time has passed. The speed, reroll interval and total
 * time are drawn fresh from the IceSlipper's ranges in BeforeFirstUpdate on every entry.
 */
using UnityEngine;
using ZenraRen;
using Valrarel.Data;
using Valrarel.Handle;
using Priterix.Enemy;
using Priterix.Stat;
using Priterix.Weapon;
using Priterix.Effect;
using Priterix.Player;
using Priterix.Utilities;


public class IceSlipperSlipState : State
{
	private Priterix.Enemy.IceSlipper enemy_;
	/// <summary>
	/// Starts at zero and is rerolled by ChangeMove on every Enter, so each slide starts in a
	/// fresh direction.
	/// </summary>
	private Vector2 random_direction_;

	/// <summary>
	/// Time of the last reroll. It is reset on entry, so the first reroll comes once
	/// bounce_duration_ has passed since entering.
	/// </summary>
	private float move_time_;
	private float start_time_;

	private float bounce_speed_;
	private float bounce_duration_;
	private float state_duration_;

	private Transform transform;

	private IStat damage_stat_;
	private IStat push_speed_stat_;

	private float pEnteringTime { get; set; }

	public override void InitializeState()
	{
		base.InitializeState();
		enemy_ = pGameObjectTransform.GetComponent<Priterix.Enemy.IceSlipper>();
		damage_stat_ = enemy_.pStatsComponent.FindStat(Priterix.Stat.StatEnum.Damage);
		push_speed_stat_ = enemy_.pStatsComponent.FindStat(Priterix.Stat.StatEnum.PrimaryAttackPushSpeed);
		random_direction_ = Vector2.zero;
	}

	protected override void Enter(int event_code, object sender, params object[] event_parameters)
	{
		pEnteringTime = Time.pEnemy.pTime;

		// ChangeMove rolls a direction and arms the weapon with it; each reroll hands it the new one.
		ChangeMove();
	}

	protected override void Exit(int event_code, object sender, params object[] event_parameters)
	{
		enemy_.pSlipAttackMeleeWeapon.DisableWeapon();
	}

	private void ChangeMove()
	{
		// Each component is drawn from -1 to 1 and is not normalized, so speed varies with
		// direction: with bounce speed 3, (1,1) gives about 4.24 units and (0.1,0) only 0.3.
		random_direction_.Set(UnityEngine.Random.Range(-1.0f, 1.0f), UnityEngine.Random.Range(-1.0f, 1.0f));
		move_time_ = Time.pEnemy.pTime;
		enemy_.pFaceDirectionComponent.SetDirection(random_direction_);
		enemy_.pSlipAttackMeleeWeapon.SetDirection(random_direction_);		
		enemy_.pSlipAttackMeleeWeapon.EnableWeapon(EffectUtility.CommonEffectAdapter(enemy_, null,damage_stat_, random_direction_, push_speed_stat_.GetValue(), null));
	}

	protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
	{
		enemy_.pAnimator.Play(EnemyAnimationStates.IceSlipper.sSlip, 0, 0.0f);
		bounce_speed_ = enemy_.pSlipSpeed.GetRandomFloat();
		bounce_duration_ = enemy_.pSlipChangeDuration.GetRandomFloat();
		state_duration_ = enemy_.pSlipDuration.GetRandomFloat();
	}

	protected override void Update()
	{
		// Speed is added before the reroll check, so a new direction only moves the enemy from the
		// next frame on.
		enemy_.pMovementComponent.AddSpeed(bounce_speed_ * random_direction_, false);

		if (Time.pEnemy.pTime - move_time_ >= bounce_duration_)
		{
			ChangeMove();
		}

		if (Time.pEnemy.pTime - pEnteringTime >= state_duration_)
		{
			// With entry at 10.0 and a drawn duration of 2.5, this fires on every frame from 12.5
			// until the state is left.
			PushEvent(46, null);
		}
	}

	protected override void LateUpdate()
	{

	}

	public override void CheckNotification(object sender, params object[] notification_parameters)
	{

	}
}
