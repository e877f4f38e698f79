/*
 * Second melee swing of the goblin king, played with sNormalAttack02 and reached from the first
 * swing. It turns toward the target every frame until ANIMATION_AIM_DISABLE and lets animation
 * cues switch movement on and off. It arms the main and extra weapons with identical damage and
 * push effects, built from the facing at the moment the weapons are enabled.
 */
using UnityEngine;
using Priterix.Effect;
using Priterix.Enemy;
using Priterix.Utilities;

public class GoblinKingAttack02State : EnemyAttackMeleeState
{
    private bool aim_enable_;
    [ZenraRen.ExposeField]
    protected Priterix.Weapon.CircleWeaponComponent pExtraMeleeWeapon;

    protected override int pAnimation { get { return EnemyAnimationStates.GoblinKing.sNormalAttack02; } }

    protected override void Enter(int event_code, object sender, params object[] event_parameters)
    {
        base.Enter(event_code, sender, event_parameters);
        aim_enable_ = true;
        // Movement stays off until a MOVE_ENABLE cue comes from the animation.
        move_enable_ = false;
    }

    protected override void Exit(int event_code, object sender, params object[] event_parameters)
    {
        base.Exit(event_code, sender, event_parameters);
    }

    protected override void Update()
    {
        if (aim_enable_)
        {
            direction_ = pEnemy.pEnemySenseComponent.GetSelectedTargetVector().normalized;
            pEnemy.pFaceDirectionComponent.SetDirection(direction_);
        }
        base.Update();
    }
    public override void CheckNotification(object sender, params object[] notification_parameters)
    {
        base.CheckNotification(sender, notification_parameters);
        // Handles the same cues as the first swing except the weapon trail. The base handling runs
        // first, and the first parameter must be a boxed int.
        Priterix_NotificationsEnum notification = (Priterix_NotificationsEnum)(int)notification_parameters[0];
        if (notification == Priterix_NotificationsEnum.ANIMATION_AIM_DISABLE)
        {
            aim_enable_ = false;
        }
        if (notification == Priterix_NotificationsEnum.MOVE_ENABLE)
        {
            move_enable_ = true;
        }
        if (notification == Priterix_NotificationsEnum.MOVE_DISABLE)
        {
            move_enable_ = false;
        }
    }
    protected override void MeleeWeaponEnable()
    {
        // Only the x part of the facing orients the weapons. An x of exactly 0 is treated like a
        // right-facing swing and keeps the main weapon at unit scale.
        var direction_vector = pEnemy.pFaceDirectionComponent.pDirectionVector;
        pMeleeWeapon.EnableWeapon(EffectUtility.CommonEffectAdapter(new DamageEffectDynamicData(pEnemy, damage_stat_, null, direction_vector, false, 0), new PushEffectDynamicData(direction_vector, push_speed_stat_.GetValue()), null));
        pExtraMeleeWeapon.EnableWeapon(EffectUtility.CommonEffectAdapter(new DamageEffectDynamicData(pEnemy, damage_stat_, null, direction_vector, false, 0), new PushEffectDynamicData(direction_vector, push_speed_stat_.GetValue()), null));
        pMeleeWeapon.SetDirection(new UnityEngine.Vector3(direction_vector.x, 0, 0));
        pExtraMeleeWeapon.SetDirection(new UnityEngine.Vector3(direction_vector.x, 0, 0));
        if (direction_vector.x < 0)
        {

            pMeleeWeapon.transform.localScale = new UnityEngine.Vector3(1, -1, 1);
        }
        else
        {
            pMeleeWeapon.transform.localScale = UnityEngine.Vector3.one;
        }
    }

    protected override void MeleeWeaponDisable()
    {
        pMeleeWeapon.DisableWeapon();
        pExtraMeleeWeapon.DisableWeapon();
    }
}
