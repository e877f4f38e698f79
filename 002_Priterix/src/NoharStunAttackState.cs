/*
 * Runs the stun shockwave as a ring-shaped melee weapon that grows over time. Enter shrinks the
 * ring to the curve's starting value and hides the ground effects. The animation's enable
 * notification arms the weapon and shakes the camera. While the weapon is armed, Update widens the
 * ring along weapon_move_curve_ and scales the ground effects to match. The disable notification
 * shrinks the ring and hides the effects again, and Exit marks that a melee attack has happened.
 */
using UnityEngine;
using Valrarel;
using ZenraRen;
using Valrarel.Data;
using Priterix.CameraManager;
using Priterix.Effect;
using Priterix.Enemy;
using Priterix.Utilities;

class NoharStunAttackState : EnemyAttackMeleeState
{
    /// <summary>
    /// Divides the ring radius to give the ground effect scale: a radius of 6.92 gives a scale of
    /// 0.5.
    /// </summary>
    private const float effect_pixel_unit_ = 13.84f;

    [ExposeField]
    private float stun_move_speed_;

    [ExposeField]
    private StatNodeReference halt_duration_stat_;

    [ExposeField]
    private float circle_thickness_;
    [ExposeField]
    private StatNodeReference stun_push_speed_;
    private float push_speed_;

    [ExposeField]
    private Transform[] ground_effect_;
    private Vector3[] ground_start_;

    [ExposeField]
    private AnimationCurve weapon_move_curve_;
    private float curve_time_;
    private bool is_weapon_enabled_;

    protected override int pAnimation { get { return EnemyAnimationStates.Nohar.sStun; } }

    public NoharStunAttackState() : base() { }

    protected override void Enter(int event_code, object sender, params object[] event_parameters)
    {
        base.Enter(event_code, sender, event_parameters);
        is_weapon_enabled_ = false;
        SetRadius(weapon_move_curve_.Evaluate(0));
        curve_time_ = 0;
        ground_start_ = new Vector3[ground_effect_.Length];
        for(int i = 0; i < ground_effect_.Length; i++)
        {
            ground_effect_[i].gameObject.SetActive(false);
            ground_effect_[i].localScale = new Vector3(0.3f, 0.3f, 0.3f);
        }

        // The push speed is read once per attack, so a stat change mid-attack does not alter it.
        push_speed_ = stun_push_speed_.GetValue();
    }

    /// <summary>
    /// Setting melee_atacked_ on Exit makes NoharShouldMeleeState answer READY until the next
    /// approach clears it.
    /// </summary>
    protected override void Exit(int event_code, object sender, params object[] event_parameters)
    {
        base.Exit(event_code, sender, event_parameters);
        (pEnemy as Nohar).melee_atacked_ = true;
    }

    public override void CheckNotification(object sender, params object[] notification_parameters)
    {
        Priterix_NotificationsEnum notificationType = (Priterix_NotificationsEnum)(int)notification_parameters[0];

        if (notificationType == Priterix_NotificationsEnum.ANIMATION_MELEE_WEAPON_ENABLE)
        {
            MeleeWeaponEnable();
            is_weapon_enabled_ = true;
            CameraShakeComponent.sSingleton.HeavyAttackShake(CameraShakeTypeEnum.Perlin,0.4f,0.1f,3);
        }
        else if (notificationType == Priterix_NotificationsEnum.ANIMATION_MELEE_WEAPON_DISABLE)
        {
            MeleeWeaponDisable();
            is_weapon_enabled_ = false;
            // Resetting here leaves the ring and effects small before the next arming.
            SetRadius(weapon_move_curve_.Evaluate(0));
            for (int i = 0; i < ground_effect_.Length; i++)
            {
                ground_effect_[i].gameObject.SetActive(false);
                ground_effect_[i].localScale = new Vector3(0.3f, 0.3f, 0.3f);
            }
        }
    }

    protected override void MeleeWeaponEnable()
    {
        Vector2 direction = pEnemy.pFaceDirectionComponent.pDirectionVector;
        pMeleeWeapon.SetDirection(direction);
        // The effect carries only a push along the boss's current facing at push_speed_ and a halt
        // from halt_duration_stat_.
        pMeleeWeapon.EnableWeapon(EffectUtility.CommonEffectAdapter(null, new PushEffectDynamicData(direction, push_speed_), new HaltEffectDynamicData(halt_duration_stat_)));
    }

    protected override void Update()
    {
        base.Update();
        if (is_weapon_enabled_ == true)
        {
            // curve_time_ goes back to zero only in Enter, so it counts armed time across the
            // whole state.
            curve_time_ += Time.pEnemy.pDeltaTime;
            SetRadius(weapon_move_curve_.Evaluate(curve_time_));
            for (int i = 0; i < ground_effect_.Length; i++)
            {
                ground_effect_[i].gameObject.SetActive(true);
                ground_effect_[i].localScale = new Vector3(pMeleeWeapon.pCircleRadius / effect_pixel_unit_, pMeleeWeapon.pCircleRadius / effect_pixel_unit_, 1f);
            }
        }
    }

    private void SetRadius(float outer_circle)
    {
        pMeleeWeapon.pCircleRadius = outer_circle;
        pMeleeWeapon.pInnerRadius = outer_circle - circle_thickness_;
    }
}
