/*
 * Runs the ScorpionKing's underground melee attack. On entry the enemy's shadow and its physical
 * damage intake are switched off, and an animation shadow notification switches both back on.
 * Weapon enable and disable notifications toggle the melee weapon, with a heavy camera shake on
 * enable.
 */
using Priterix.Enemy;
using Priterix.Boss;
using Priterix.Stat;
using Priterix.CameraManager;

public class ScorpionKingGroundAttackState : EnemyAttackMeleeState
{
    public ScorpionKingGroundAttackState() { }
  

    public override void InitializeState()
    {
        base.InitializeState();
        // pEnemy must be a ScorpionKing, since a failed "as" cast yields null here; this attack
        // uses the secondary attack stats.
        damage_stat_ = (pEnemy as ScorpionKing).pStatsComponent.FindStat(StatEnum.SecondaryAttackDamage);
        push_speed_stat_ = (pEnemy as ScorpionKing).pStatsComponent.FindStat(StatEnum.SecondaryAttackPushSpeed);
    }

    public override void CheckNotification(object sender, params object[] notification_parameters)
    {
        // The first parameter must be a boxed int, as it is unboxed before the enum cast.
        Priterix_NotificationsEnum notification_code = (Priterix_NotificationsEnum)(int)notification_parameters[0];

        if (notification_code == Priterix_NotificationsEnum.ANIMATION_MELEE_WEAPON_ENABLE)
        {
            MeleeWeaponEnable();
            Priterix.CameraManager.CameraShakeComponent.sSingleton.HeavyAttackShake(CameraShakeTypeEnum.Perlin, 0.4f, 0.1f, 3f);
        }
        else
            if (notification_code == Priterix_NotificationsEnum.ANIMATION_MELEE_WEAPON_DISABLE)
        {
            MeleeWeaponDisable();
        }

        if (notification_code == Priterix_NotificationsEnum.ANIMATION_SHADOW)
        {
            SetShadowAndDamageState(true);
        }
    }

    protected override void Enter(int event_code, object sender, params object[] event_parameters)
    {
        base.Enter(event_code, sender, event_parameters);

        // Stays shadowless and immune to physical damage until ANIMATION_SHADOW arrives.
        SetShadowAndDamageState(false);
    }

    protected override int pAnimation { get { return EnemyAnimationStates.ScorpionKing.sUndergroundAttack; } }

    private void SetShadowAndDamageState(bool state)
    {
        pEnemy.SetShadowEnabled(state);
        pEnemy.pHealthComponent.SetPhysicalDamageEnabled(state);
    }
}
