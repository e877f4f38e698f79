/*
 * Melee attack state: on entry the enemy lunges along its facing with a speed that decays to zero,
 * and the attack animation's notifications switch a circular weapon hit on and off.
 * InitializeState caches the enemy and its Damage and PrimaryAttackPushSpeed stats. Enter sets up
 * the lunge, BeforeFirstUpdate plays the clip and Update applies the movement. Exit restores
 * target reach checks and the hit animation and turns the weapon off.
 */
using UnityEngine;
using System;

using ZenraRen;
using Valrarel.Data;
using Priterix.Stat;
using Priterix.Effect;
using Priterix.Weapon;
using Priterix.Enemy;
using Priterix.Utilities;

public class EnemyAttackMeleeState : State {
    protected IStat damage_stat_;
    protected IStat push_speed_stat_;

    [ExposeFieldAttribute()]
    protected CircleWeaponComponent pMeleeWeapon;
    [ExposeFieldAttribute()]
    protected bool pDisableHit;

    /// <summary>
    /// Lunge direction, taken once on Enter from the facing, so turning during the attack does not
    /// steer the lunge.
    /// </summary>
    protected Vector2 direction_;

    private float move_speed_;
    [ExposeFieldAttribute()]
    protected float pMoveStartSpeed;
    [ExposeFieldAttribute()]
    protected float pMoveStopAcceleration;
    protected bool move_enable_;

    public EnemyAttackMeleeState()
        : base() {
    }

    protected EnemyBase pEnemy { get; private set; }
    protected float pEnteringTime { get; set; }
    protected virtual int pAnimation { get { return EnemyAnimationStates.sAttack; } }

    public override void InitializeState() {
        pEnemy = pGameObjectTransform.GetComponent<EnemyBase>();

        base.InitializeState();

        damage_stat_ = pEnemy.pStatsComponent.FindStat(StatEnum.Damage);
        push_speed_stat_ = pEnemy.pStatsComponent.FindStat(StatEnum.PrimaryAttackPushSpeed);
    }

    protected override void Enter(int event_code, object sender, params object[] event_parameters) {
        pEnteringTime = Time.pEnemy.pTime;
        pEnemy.pTargetReachCheckEnabled = false;

        move_speed_ = pMoveStartSpeed;
        move_enable_ = true;

        direction_ = pEnemy.pFaceDirectionComponent.pDirectionVector;

        if (pDisableHit) {
            pEnemy.SetIsHitAnimationEnabled(false);
        }
    }

    protected override void Exit(int event_code, object sender, params object[] event_parameters) {
        pEnemy.pTargetReachCheckEnabled = true;
        // Turning the weapon off here stops a hit area enabled by the animation from staying live
        // if the state is left before the disable notification arrives.
        MeleeWeaponDisable();

        if (pDisableHit) {
            pEnemy.SetIsHitAnimationEnabled(true);
        }
    }

    protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters) {
        pEnemy.pAnimator.Play(pAnimation, 0);
    }

    protected override void Update() {
        if (move_enable_) {
            // Speed falls linearly and is applied only while positive; e.g. start 6, deceleration
            // 12 and delta 0.1 give 4.8, 3.6, 2.4, 1.2, then nothing.
            move_speed_ -= pMoveStopAcceleration * Time.pEnemy.pDeltaTime;
            if (move_speed_ > 0) {
                pEnemy.pMovementComponent.AddSpeed(move_speed_ * direction_);
            }
        }
    }

    protected override void LateUpdate() {
    }

    public override void CheckNotification(object sender, params System.Object[] notification_parameters) {
        // Expects the notification as the first element, so at least one parameter must be passed.
        Priterix_NotificationsEnum notification = (Priterix_NotificationsEnum)notification_parameters[0];
        if (notification == Priterix_NotificationsEnum.ANIMATION_MELEE_WEAPON_ENABLE) {
            MeleeWeaponEnable();
        }
        else if (notification == Priterix_NotificationsEnum.ANIMATION_MELEE_WEAPON_DISABLE) {
            MeleeWeaponDisable();
        }
    }

    protected virtual void MeleeWeaponEnable() {
        // Direction is read again at the hit frame, so the hit uses the current facing rather than
        // direction_.
        Vector2 direction = pEnemy.pFaceDirectionComponent.pDirectionVector;

        pMeleeWeapon.SetDirection(direction);

        pMeleeWeapon.EnableWeapon(
            EffectUtility.CommonEffectAdapter(
            new DamageEffectDynamicData(pEnemy, damage_stat_, null, direction),
            new PushEffectDynamicData(direction, push_speed_stat_.GetValue()), 
            null)
            );
    }

    protected virtual void MeleeWeaponDisable() {
        pMeleeWeapon.DisableWeapon();
    }
}
