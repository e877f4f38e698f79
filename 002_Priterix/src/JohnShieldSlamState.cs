/*
 * Runs the player's shield slam as a melee attack state. Entering spends the amount from the
 * JohnShieldSlamEnergyUse stat and picks the weapon effect animation, adding a Reverse suffix when
 * the pull-toward rune is held. BeforeFirstUpdate starts the ShieldSlam body animation before
 * handing over to the base class. When the animation sends the melee-weapon-enable notification,
 * the camera shakes and, with the fire rune, a power pool is spawned at the player. EnableWeapon
 * deals a single instant hit whose pushback flips sign under the pull-toward rune.
 */
using UnityEngine;
using Priterix;
using Priterix.Player;
using Priterix.Stat;
using Priterix.CameraManager;
using Priterix.Rune;
using Priterix.Weapon;
using Priterix.Effect;
using Valrarel.Handle;
using Valrarel.Data;


public class JohnShieldSlamState : PlayerAttackMeleeState, IEnergyAbility
{
    #region private members
    // Damage of the shield slam
    private IStat johnShieldSlamDamage;
    private IStat johnShieldSlamEnergyUse;
    private IStat johnShieldSlamPushback;
    private IStat johnShieldSlamStunDuration;

    #endregion
    //Private data
    PrefabHandle powerPoolHandler;
    /// <summary>
    /// Power pool data is read once from the JohnShieldSlamFire rune entry in InitializeState,
    /// whether or not the rune is equipped, and is used only when that rune is held at weapon
    /// enable.
    /// </summary>
    float powerPoolDuration;
    StatAssetBase powerDamage;


    string weapon_animation_ = "ShieldSlamEffect";
    protected override string pWeaponAnimation
    {
        get { return weapon_animation_; }
    }

    #region IEnergyAbility

    public float GetEnergyUseAmount()
    {
        return johnShieldSlamEnergyUse.GetValue();
    }

    public void UseEnergy()
    {
        pPlayer.pPlayerEnergyComponent.UseOnce(GetEnergyUseAmount());
    }
    #endregion

    protected override float pMoveSpeedChangeFactor
    {
        get { return 0f; }
    }

    protected override bool pAimEnabledInitial
    {
        get { return true; }
    }

    public override void InitializeState()
    {
        base.InitializeState();

        johnShieldSlamDamage = pPlayer.pStatsComponent.FindStat(StatEnum.JohnShieldSlamDamage);
        johnShieldSlamEnergyUse = pPlayer.pStatsComponent.FindStat(StatEnum.JohnShieldSlamEnergyUse);
        johnShieldSlamPushback = pPlayer.pStatsComponent.FindStat(StatEnum.JohnShieldSlamPushback);
        johnShieldSlamStunDuration = pPlayer.pStatsComponent.FindStat(StatEnum.JohnShieldSlamStunDuration);

        //Initialize
        powerPoolHandler = pPlayer.pRuneDataContainer.GetRuneData(RuneTypeEnum.JohnShieldSlamFire).prefab_handle;
        powerPoolDuration = pPlayer.pRuneDataContainer.GetRuneData(RuneTypeEnum.JohnShieldSlamFire).GetParameter("duration");
        powerDamage = pPlayer.pRuneDataContainer.GetRuneData(RuneTypeEnum.JohnShieldSlamFire).GetStat(StatEnum.Damage);

    }

    protected override void Enter(int event_code, object sender, params object[] event_parameters)
    {
        base.Enter(event_code, sender, event_parameters);

        // Use energy for the attack
        UseEnergy();


        // Reset on every entry so the suffix is added at most once; without it a second entry with
        // the pull-toward rune would give ShieldSlamEffectReverseReverse.
        weapon_animation_ = "ShieldSlamEffect";
        // Reverse the effect animation if choose pull toward
        if (pPlayer.pRuneManager.HasRune(RuneTypeEnum.JohnShieldSlamPullToward))
            weapon_animation_ += "Reverse";
    }

    protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
    {
        // Play the shield slam animation
        pPlayer.pAnimation.Play("ShieldSlam");

        pPlayer.pLatestSecondaryAttackStartTime = Time.pPlayer.pTime;

        // For regulating the speed of the combo
        pPlayer.pNextAttackNumber = 1;

        // The base BeforeFirstUpdate runs only after the slam animation has started and the start
        // time has been recorded.
        base.BeforeFirstUpdate(event_code, sender, event_parameters);
    }


    #region player state overrides

    /// <summary>
    /// Deal with notifications, namely damaging when weapon is enabled
    /// </summary>
    /// <param name="sender">related player</param>
    /// <param name="notification_parameters">Parameters associated with this notification</param>
    public override void CheckNotification(object sender, params object[] notification_parameters)
    {
        base.CheckNotification(sender, notification_parameters);

        Priterix_NotificationsEnum notification = (Priterix_NotificationsEnum)(int)notification_parameters[0];

        switch (notification)
        {
            case Priterix_NotificationsEnum.ANIMATION_MELEE_WEAPON_ENABLE:
                CameraShakeComponent.sSingleton.HeavyAttackShake(CameraShakeTypeEnum.Perlin, 0.4f, 0.1f, 3);


                // If has the power pool rune, generate the power pool
                if (pPlayer.pRuneManager.HasRune(RuneTypeEnum.JohnShieldSlamFire))
                {
                    // The instance comes from the rune's prefab handle and is initialized with the
                    // owner, duration and damage before it is moved onto the player's current
                    // position.
                    var go = powerPoolHandler.AcquireInstance();
                    go.GetComponent<BergsonPowerPool>().Initialize(pPlayer, powerPoolDuration, powerDamage);
                    go.transform.position = pPlayer.transform.position;
                }

                break;
        }
    }

    #endregion

    #region WeaponManipulation implementation
    /// <summary>
    /// Enable the melee weapon
    /// </summary>
    protected override void EnableWeapon()
    {
        Father player = pPlayer as Father;
        CircleWeaponComponent meleeWeapon = player.pShieldSlamMeleeWeapon;

        // the direction for knockback. Will be reversed if the user chooses pull toward..
        int reverse = 1;
        // Example: a pushback stat of 5 becomes -5 with the pull-toward rune, so the knockback
        // acts against the player-to-enemy direction.
        if (pPlayer.pRuneManager.HasRune(RuneTypeEnum.JohnShieldSlamPullToward))
            reverse = -1;

        // The hit is applied once through the shield slam circle weapon, with knockback direction
        // from the player to each enemy and stun length from the JohnShieldSlamStunDuration stat.
        meleeWeapon.InstantDamage(pPlayer.GetDynamicDirectionEffectAdapter(null, null, player.GetSimplePlayerToEnemyDirectionCalculator(), johnShieldSlamDamage, null, johnShieldSlamPushback.GetValue() * reverse, johnShieldSlamStunDuration));
    }

    /// <summary>
    /// Disable the melee weapon
    /// </summary>
    protected override void DisableWeapon()
    {
        Father player = pPlayer as Father;
        CircleWeaponComponent meleeWeapon = player.pShieldSlamMeleeWeapon;
        meleeWeapon.DisableWeapon();
    }
    #endregion
}
