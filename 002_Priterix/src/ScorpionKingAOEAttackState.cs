/*
 * The melee strike of the area attack. It takes its damage from the PrimaryAttackDamage stat and
 * switches the melee weapon on and off when the animation sends notifications. Switching it on
 * also adds a heavy camera shake. On exit it sets melee_atacked_ on the ScorpionKing.
 */
using Priterix.Boss;

public class ScorpionKingAOEAttackState : EnemyAttackMeleeState
{
    protected override void Exit(int event_code, object sender, params object[] event_parameters)
    {
        base.Exit(event_code, sender, event_parameters);

        (pEnemy as ScorpionKing).melee_atacked_ = true;
    }

    public override void InitializeState()
    {
        base.InitializeState();

        damage_stat_ = (pEnemy as ScorpionKing).pStatsComponent.FindStat(Priterix.Stat.StatEnum.PrimaryAttackDamage);
    }

    public override void CheckNotification(object sender, params object[] notification_parameters)
    {
        // The first notification parameter holds the code boxed as an int, which is why it is cast
        // twice.
        Priterix_NotificationsEnum notification = (Priterix_NotificationsEnum)(int)notification_parameters[0];

        if (notification == Priterix_NotificationsEnum.ANIMATION_MELEE_WEAPON_ENABLE)
        {
            MeleeWeaponEnable();
            Priterix.CameraManager.CameraShakeComponent.sSingleton.HeavyAttackShake(Priterix.CameraManager.CameraShakeTypeEnum.Perlin, 0.4f, 0.1f, 3f);
        }

        else if (notification == Priterix_NotificationsEnum.ANIMATION_MELEE_WEAPON_DISABLE)
        {
            MeleeWeaponDisable();
        }
    }
}
