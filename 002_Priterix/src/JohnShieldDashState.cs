using UnityEngine;
using Valrarel.Utilities;
using Priterix;
using Priterix.Rune;

using Priterix.Player;
using Priterix.Stat;
using Priterix.Effect;

using Valrarel.Data;
using Priterix.CameraManager;
using Priterix.Weapon;


public class JohnShieldDashState : PlayerAttackMeleeState, IEnergyAbility
{
    #region Animation Curves
    [ZenraRen.ExposeField]
    private AnimationCurve move_curve_;
    #endregion

    #region Private Members
    private float distanceTravelled; //Distance that the dash has travelled at current frame
    private float max_shield_dash_distance; //Stores the maximum distance that the shield dash can go
    private float time_; // the value used to march the animation curve
    private float lastUseTime; // Used to store the last time the ability was used
    private float dashSpeed; // The speed of the shield dash
    private bool dashEndStarted; //Whether the shield dash end animation has been started
    private bool dashEndAnimationStarted; // Whether already started the animation
    private bool dashStarted; // Whether the shield dash has been started
    #endregion

    #region Stat
    private IStat m_johnShieldDashCooldown;
    private IStat m_johnShieldDashDamage;
    private IStat m_johnShieldDashDistance;
    private IStat m_johnShieldDashPushback;
    private IStat m_shieldDashStunDuration;

    #endregion

    Father player; 
    #region Weapon Override
    protected override string pWeaponAnimation
    {
        get { return "ShieldDashEffect"; }
    }
    #endregion

    #region MoveSpeedChangeFactor Override
    protected override float pMoveSpeedChangeFactor
    {
        // set the move speed to 60%
        get { return 0.4f; }
    }
    #endregion

    #region AimEnabledInitial override
    protected override bool pAimEnabledInitial
    {
        get { return false; }
    }
    #endregion

    #region IAbility Overrides
    public bool CheckAbilityCooldownIsReady()
    {
        return Time.pPlayer.pTime - lastUseTime > m_johnShieldDashCooldown.GetValue();
    }
    #endregion

    #region BaseState Implementation

    public override void InitializeState ()
    {
        // initialize base first
        base.InitializeState();

        m_johnShieldDashCooldown = pPlayer.pStatsComponent.FindStat(StatEnum.JohnShieldDashCooldown);
        m_johnShieldDashDamage = pPlayer.pStatsComponent.FindStat(StatEnum.JohnShieldDashDamage);
        m_johnShieldDashDistance = pPlayer.pStatsComponent.FindStat(StatEnum.JohnShieldDashDistance);
        m_johnShieldDashPushback = pPlayer.pStatsComponent.FindStat(StatEnum.JohnShieldDashPushback);
        m_shieldDashStunDuration = pPlayer.pStatsComponent.FindStat(StatEnum.JohnShieldDashStunDuration);

        player = (Father)pPlayer;
        dashSpeed = 30f;
        lastUseTime = -100f;
    }
    protected override void Enter(int event_code, object sender, params object[] event_parameters)
    {
        // first call the base's version
        base.Enter(event_code, sender, event_parameters);

        // Resetting the time of fast attack
        lastUseTime = Time.pPlayer.pTime;

        distanceTravelled = 0;
        max_shield_dash_distance = m_johnShieldDashDistance.GetValue();

        dashEndStarted = false;
        dashStarted = false;
        dashEndAnimationStarted = false;

        UseEnergy();
    }

    protected override void Exit(int event_code, object sender, params object[] event_parameters)
    {
        // Exit base
        base.Exit(event_code, sender, event_parameters);

        // Note that we turn off the effect when exit the state
        foreach (var trailing in player.pShieldDashTrails)
            trailing.disable_at_next_interval_ = true;
        foreach (var trailing in player.pShieldDashEffectTrails)
            trailing.disable_at_next_interval_ = true;



        pPlayer.pHealth.SetPhysicalDamageEnabled(true);

    }
    protected override void BeforeFirstUpdate(int event_code, object sender, params object[] eventParameters)
    {
        base.BeforeFirstUpdate(event_code, sender, eventParameters);
        // Play the animation
        pPlayer.pAnimation.Play("ShieldDash");

        // set the trailing shadow effect to active
        foreach (var trailing in player.pShieldDashTrails)
        {
            trailing.disable_at_next_interval_ = false;
            trailing.gameObject.SetActive(true);
        }
        foreach (var trailing in player.pShieldDashEffectTrails)
        {
            trailing.disable_at_next_interval_ = false;
            trailing.gameObject.SetActive(true);
        }
    }
    #endregion
    #region WeaponManipulate Override
    protected override void Update()
    {
        base.Update();

        // Only slide when shield dash has not ended
        if(!dashEndStarted)
        {
            //If the player has not reached maximum shield dash distance
            if(distanceTravelled<max_shield_dash_distance)
            {
                // If the shield dash has started
                if (dashStarted)
                {
                    //prev time and token;
                    float prev_token = move_curve_.Evaluate(time_);
                    time_ += Time.pPlayer.pDeltaTime;

                    //Calculate the current token
                    float current_token = move_curve_.Evaluate(time_);

                    //Add speed
                    if (Time.pPlayer.pDeltaTime > 0f)
                        pPlayer.pMovementComponent.AddSpeed((current_token - prev_token) * pFaceDirection * max_shield_dash_distance / Time.pPlayer.pDeltaTime, false);

                    distanceTravelled = current_token * max_shield_dash_distance;
                }

                if(!dashEndAnimationStarted && distanceTravelled/max_shield_dash_distance>0.6f)
                {
                    dashEndAnimationStarted = true;

                    //Play animation for end the shield dash
                    pPlayer.pAnimation.Play("ShieldDashEnd");
                }
            }
            else
            {
                //Stop the fire trail if any
                if (pPlayer.pRuneManager.HasRune(RuneTypeEnum.JohnShieldDashFireTrail))
                    pPlayer.GetComponent<TrailComponent>().EndTrail();

                //Mark that the shield dash has ended
                dashEndStarted = true;
            }

            // Stop the trailing shadow effect at distance to top
            if (distanceTravelled/max_shield_dash_distance>0.8f)
            {
                foreach (var trailing in player.pShieldDashTrails)
                    trailing.disable_at_next_interval_ = true;
                foreach (var trailing in player.pShieldDashEffectTrails)
                    trailing.disable_at_next_interval_ = true;
            }
        }
    }

    /// <summary>
    /// Enable the melee weapon
    /// </summary>
    protected override void EnableWeapon()
    {
        CircleWeaponComponent meleeWeapon = player.m_shieldDashMeleeWeapon;
        meleeWeapon.SetDirection(pWeaponDirection);
        meleeWeapon.EnableWeapon(player.GetDynamicDirectionEffectAdapter(null, null, player.GetLinePerpendicularDirectionCalculator(pPlayer.pTransform.position, pWeaponDirection), m_johnShieldDashDamage, null, m_johnShieldDashPushback.GetValue(), m_shieldDashStunDuration));
    }


    /// <summary>
    /// Disable the melee weapon
    /// </summary>
    protected override void DisableWeapon()
    {
        CircleWeaponComponent meleeWeapon = player.m_shieldDashMeleeWeapon;
        meleeWeapon.DisableWeapon();
    }

    #endregion

    #region Notification handling
    public override void CheckNotification(object sender, params object[] notification_parameters)
    {
        base.CheckNotification(sender, notification_parameters);

        Priterix_NotificationsEnum notification = (Priterix_NotificationsEnum)(int)notification_parameters[0];

        RaycastHit2D ray;
        switch (notification)
        {
            case Priterix_NotificationsEnum.ANIMATION_Ablity_Start:
                // Start the trail effect if has JohnShieldDashFireTrail
                if (pPlayer.pRuneManager.HasRune(RuneTypeEnum.JohnShieldDashFireTrail))
                    pPlayer.GetComponent<TrailComponent>().StartTrail(pPlayer.pRuneDataContainer.GetRuneData(RuneTypeEnum.JohnShieldDashFireTrail).GetParameter("duration"),
                                                                      pPlayer.pRuneDataContainer.GetRuneData(RuneTypeEnum.JohnShieldDashFireTrail).GetStat(StatEnum.Damage));

                // Setup stuff that is needed to travel the distance

                // - Reset the time on the curve
                time_ = 0;

                // Disable physical damage on the player while in shield dash state
                pPlayer.pHealth.SetPhysicalDamageEnabled(false);

                //Provide the shield dash distance
                ray = Physics2D.CircleCast(player.transform.position, 0.35f, pFaceDirection, m_johnShieldDashDistance.GetValue(), Layers.pObstacleHighL);

                // Only set the shield dash distance based on casting if result is significant enough
                if(ray.distance>0.1f)
                    max_shield_dash_distance = Mathf.Min(ray.distance, m_johnShieldDashDistance.GetValue());

                weapon_animator_.Play("ShieldDashStartEffect");

                //Mark that the dash has stared
                dashStarted = true;
                break;
        }
    }
    #endregion

    #region IEnergy Abilty Implementation
    public float GetEnergyUseAmount()
    {
        return m_johnShieldDashCooldown.GetValue();
    }

    public void UseEnergy()
    {
        pPlayer.pPlayerEnergyComponent.UseOnce(GetEnergyUseAmount());
    }

    #endregion

}
