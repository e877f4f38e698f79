/*
 * Fires the player's sword wave as a ranged shot through the base shooting state, using Father's
 * secondary attack range weapon. Entering spends a fixed energy amount. It also sets that weapon's
 * shootable radius and distance from the JohnSwordWaveRadius and JohnSwordWaveRange stats, so stat
 * changes take effect on the next use. Damage comes from the JohnSwordWaveDamage stat through
 * pDamageStat. Each ANIMATION_SHOOT notification adds a camera shake on top of the base handling.
 */
using UnityEngine;
using Priterix;
using Priterix.Player;
using Priterix.Stat;
using Priterix.Rune;
using Priterix.Weapon;
using Priterix.CameraManager;
using Priterix.Effect;
using Valrarel.Data;

public class JohnSwordWaveState : PlayerAttackShootState, IEnergyAbility
{
    //Stats
    private IStat johnSwordWaveEnergyUse;
    private IStat johnSwordWaveDamage;
    private IStat johnSwordWaveRange;
    private IStat johnSwordWaveRadius;


    protected override bool pAimEnabledInitial
    {
        get
        {
            return true;
        }
    }

    protected override IStat pDamageStat
    {
        get
        {
            return johnSwordWaveDamage;
        }
    }

    protected override float pMoveSpeedChangeFactor
    {
        get
        {
            return 0.0f;
        }
    }

    protected override float pPushSpeed
    {
        get
        {
            return 0;
        }
    }

    protected override float pRangeFactor
    {
        get
        {
            return 1;
        }
    }

    /// <summary>
    /// The player must be a Father: for any other PlayerBase the as-cast gives null and reading the
    /// weapon throws.
    /// </summary>
    protected override RangeWeaponComponent pRangeWeapon
    {
        get
        {
            return (pPlayer as Father).pSecondaryAttackRangeWeapon;
        }
    }

    #region MonoBehaviour override

    #region IEnergyAbility
    public float GetEnergyUseAmount()
    {
        return johnSwordWaveEnergyUse.GetValue();
    }

    public void UseEnergy()
    {
        pPlayer.pPlayerEnergyComponent.UseOnce(GetEnergyUseAmount());
    }
    #endregion

    #region BaseState implementation

    public override void InitializeState()
    {
        base.InitializeState();

        johnSwordWaveEnergyUse = pPlayer.pStatsComponent.FindStat(StatEnum.JohnSwordWaveEnergyUse);
        johnSwordWaveDamage = pPlayer.pStatsComponent.FindStat(StatEnum.JohnSwordWaveDamage);
        johnSwordWaveRange = pPlayer.pStatsComponent.FindStat(StatEnum.JohnSwordWaveRange);
        johnSwordWaveRadius = pPlayer.pStatsComponent.FindStat(StatEnum.JohnSwordWaveRadius);
    }
    protected override void Enter(int event_code, object sender, params object[] event_parameters)
    {
        // Base entry runs first; energy is spent and the weapon range is set again on every entry.
        base.Enter(event_code, sender, event_parameters);

        // Use energy for the attack
        UseEnergy();

        // setup the range weapon distance
        pRangeWeapon.SetShootableRadiusAndDistance( johnSwordWaveRadius.GetValue(), johnSwordWaveRange.GetValue());

    }

    protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
    {
        // play animation
        pPlayer.pAnimation.Play("SwordWave");

        pPlayer.pLatestSecondaryAttackStartTime = Time.pPlayer.pTime;


        // For regulating the speed of the combo
        pPlayer.pNextAttackNumber = 1;

        // The animation, start time and combo number are all set before the base BeforeFirstUpdate
        // runs.
        base.BeforeFirstUpdate(event_code, sender, event_parameters);
    }
    
    public override void CheckNotification(object sender, params object[] notification_parameters)
    {
        base.CheckNotification(sender, notification_parameters);

        Priterix_NotificationsEnum notification = (Priterix_NotificationsEnum)(int)notification_parameters[0];

        switch(notification)
        {
            case Priterix_NotificationsEnum.ANIMATION_SHOOT:
                CameraShakeComponent.sSingleton.AttackShake(CameraShakeTypeEnum.Perlin, 0.2f, 0.06f, 2);
                break;
        }
    }

    /// <summary>
    /// No callback is supplied for damage the wave deals.
    /// </summary>
    protected override DamageDoneDelegate GetDamageDoneCallback()
    {
        return null;
    }
    /// <summary>
    /// This override is empty and has no base call, so the base shooting state's per-frame Update
    /// does not run for this ability.
    /// </summary>
    protected override void Update()
    {
    }

    #endregion

    #endregion

}
