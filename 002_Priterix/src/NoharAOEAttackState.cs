/*
 * Main phase of the Nohar area attack. It is a melee attack whose damage stat is the boss's
 * primary attack damage and whose weapon is turned on and off by animation notifications. On exit
 * it marks the boss as having melee-attacked.
 */
using Priterix.Enemy;
using Priterix.Stat;
using Priterix.CameraManager;

internal class NoharAOEAttackState : EnemyAttackMeleeState
{
    protected override void Exit(int event_code, object sender, params object[] event_parameters)
    {
        base.Exit(event_code, sender, event_parameters);

        (pEnemy as Nohar).melee_atacked_ = true;
    }

    public override void InitializeState()
    {
        base.InitializeState();
        // The base initialization runs first, then damage_stat_ is replaced with the Nohar's
        // PrimaryAttackDamage stat.
        damage_stat_ = (pEnemy as Nohar).pStatsComponent.FindStat(StatEnum.PrimaryAttackDamage);
    }

    public override void CheckNotification(object sender, params object[] notification_parameters)
    {
        // The first notification parameter holds the event code as a boxed int, so it is unboxed
        // to int before the enum cast.
        var event_code = (Priterix_NotificationsEnum)(int)notification_parameters[0];

        switch (event_code)
        {
            case Priterix_NotificationsEnum.ANIMATION_MELEE_WEAPON_ENABLE:
                MeleeWeaponEnable();
                CameraShakeComponent.sSingleton.HeavyAttackShake(CameraShakeTypeEnum.Perlin, 0.4f, 0.1f, 3);
                break;

            case Priterix_NotificationsEnum.ANIMATION_MELEE_WEAPON_DISABLE:
                MeleeWeaponDisable();
                break;

            default:
                break;
        }
    }
}
