/*
 * First melee swing of the goblin king, played with sNormalAttack01. On entry the king stands
 * still and turns toward its target every frame. Animation cues then stop the aiming, switch
 * movement on and off, and start the weapon trail. When the base attack state enables its weapons,
 * the main and extra weapons get the same damage and push effects along the facing, and both are
 * disabled together.
 */
using Priterix.Effect;
using Priterix.Enemy;
using Priterix.Utilities;

public class GoblinKingAttack01State : EnemyAttackMeleeState
{
    bool aim_enable_;
    [ZenraRen.ExposeField]
    protected Priterix.Weapon.CircleWeaponComponent pExtraMeleeWeapon;

    protected override int pAnimation { get { return EnemyAnimationStates.GoblinKing.sNormalAttack01; } }

    protected override void Enter(int event_code, object sender, params object[] event_parameters)
    {
        base.Enter(event_code, sender, event_parameters);
        // Aiming starts on and is switched off only by ANIMATION_AIM_DISABLE, so the swing's
        // direction is locked at that cue.
        aim_enable_ = true;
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
            // Refreshes direction_ and the facing before base.Update runs, on every frame until
            // the aim is disabled.
            direction_ = pEnemy.pEnemySenseComponent.GetSelectedTargetVector().normalized;
            pEnemy.pFaceDirectionComponent.SetDirection(direction_);
        }
        base.Update();
    }
    public override void CheckNotification(object sender, params object[] notification_parameters)
    {
        base.CheckNotification(sender, notification_parameters);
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
        if (notification == Priterix_NotificationsEnum.ANIMATION_MELEE_WEAPON_ANIMATION_START)
        {
            // The main weapon object must carry an Animator, or this call fails. The trail clip is
            // played by its state name.
            pMeleeWeapon.GetComponent<UnityEngine.Animator>().Play("AttackTrail");
        }
    }


    protected override void MeleeWeaponEnable()
    {
        // Both weapons are aimed with only the horizontal part of the facing. For example, a
        // facing of (-0.6, 0.8) gives (-0.6, 0, 0) and sets the main weapon's Y scale to -1, which
        // mirrors it for left-facing swings.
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
