/*
 * Runs the player's shield stance as a state. InitializeState caches the shield stats and rune
 * parameters and registers CheckToApply as a condition on incoming DamageEffects. Enter and Exit
 * flip is_in_state_ and toggle the shield flag, the aim input and the damage-reduction modifier.
 * While the flag is set, a cancellable hit plays feedback, may pass energy back and reflect thorn
 * damage or a stun at melee attackers, and with the ignore-damage rune trades a fixed energy cost
 * for rejecting the hit. InitializeState must run before any hit, Enter or Update, since they use
 * the cached player and stats.
 */
using UnityEngine;
using ZenraRen;
using Valrarel.Data;
using Priterix;
using Priterix.Stat;
using Priterix.Effect;
using Priterix.Player;
using Priterix.Player.Input;
using Priterix.Ability;
using Priterix.CameraManager;
using Priterix.Rune;

public class FatherAbilityParentState : State, IEnergyAbility
{

    private Father pPlayer;
    /// <summary>
    /// Gates CheckToApply: the condition stays registered outside the stance, so this flag is what
    /// makes it do nothing there.
    /// </summary>
    bool is_in_state_ = false;
    StatComponentEntry shieldReductionStat;
    [ExposeField]
    Priterix.Effect.EffectAssetPackage m_effectPackage;

    IStat johnShieldThornDamage;
    IStat johnShieldHitEnergyUse;
    IStat manaLeachStat;
    float runeBlockEnergyUse;
    Priterix.Effect.EffectAssetPackage shieldStunRuneEffectPackage;

    /// <summary>
    /// Built once in InitializeState from the stun rune's stun_duration parameter and passed to
    /// every thorn adapter, whether or not the rune is owned.
    /// </summary>
    ConstStat rune_stun_duration;

    public FatherAbilityParentState()
        : base()
    { }

    /// <summary>
    /// Reads the stat on each call, so modifiers to the hit energy use take effect without running
    /// InitializeState again.
    /// </summary>
    public float GetEnergyUseAmount() { return johnShieldHitEnergyUse.GetValue(); }
    public void UseEnergy()
    {
        pPlayer.pPlayerEnergyComponent.UseOnce(GetEnergyUseAmount());
    }

    public override void InitializeState()
    {
        base.InitializeState();
        is_in_state_ = false;
        pPlayer = this.pGameObjectTransform.GetComponent<Father>();
        // Hooks CheckToApply into the player's receiver for DamageEffect only, which is why
        // CheckToApply can cast every effect it gets to DamageEffect.
        pPlayer.pMainEffectReceiver.RegisterEffectApplyCondition(typeof(DamageEffect), CheckToApply);

        johnShieldHitEnergyUse = pPlayer.pStatsComponent.FindStat(StatEnum.JohnShieldHitEnergyUse);
        shieldReductionStat = pPlayer.pStatsComponent.FindStat(StatEnum.PhysicalDamageReduction);
        johnShieldThornDamage = pPlayer.pStatsComponent.FindStat(StatEnum.JohnShieldThornDmg);
        manaLeachStat = pPlayer.pStatsComponent.FindStat(StatEnum.JohnShieldManaLeach);


        pPlayer.OnRuneChanged += OnRuneChange;

        // Rune parameters are read once here, so later changes to rune data are not seen until
        // InitializeState runs again.
        this.runeBlockEnergyUse = pPlayer.pRuneDataContainer.GetRuneData(RuneTypeEnum.JohnShieldUsesStaminaButIgnoreAllDamage).GetParameter("energy_use");
        this.shieldStunRuneEffectPackage = pPlayer.pRuneDataContainer.GetRuneData(RuneTypeEnum.JohnShieldBlockingStunsTarget).effectPackage;

        this.rune_stun_duration = new Valrarel.Data.ConstStat(pPlayer.pRuneDataContainer.GetRuneData(RuneTypeEnum.JohnShieldBlockingStunsTarget).GetParameter("stun_duration"));
    }
    public override void UnloadState()
    {
        base.UnloadState();
        // Balances the OnRuneChanged subscription made in InitializeState.
        pPlayer.OnRuneChanged -= OnRuneChange;

    }

    private void OnRuneChange(Priterix.Rune.RuneSlotEnum slot, Priterix.Rune.RuneComponentBase prev_rune, Priterix.Rune.RuneComponentBase new_rune)
    {
        if (new_rune != null)
        {
        }

        if (prev_rune != null)
        {
        }
    }

    public bool CheckToApply(IEffect effect)
    {
        // Outside the stance, or for effects the shield cannot cancel, the method skips all of
        // this and returns true.
        if (is_in_state_ && ((DamageEffect)effect).CanShieldCancelEffect())
        {
            CameraShakeComponent.sSingleton.AttackShake(Priterix.CameraManager.CameraShakeTypeEnum.Perlin, 0.2f, 0.06f, 2.0f);

            if (pPlayer.pRuneManager.HasRune(RuneTypeEnum.JohnShieldBlockingStunsTarget))
            {
                pPlayer.PlayShieldBlockVFX(pPlayer.mFaceFourDirectionComponent.GetDirection4(), pPlayer.pRuneDataContainer.GetRuneData(RuneTypeEnum.JohnShieldBlockingStunsTarget).prefab_handle);
            }
            else
            {
                pPlayer.PlayShieldBlockVFX(pPlayer.mFaceFourDirectionComponent.GetDirection4());
            }

            pPlayer.pFMODEventHandler.FMODEvent_Player01_ShieldHit();

            if (((DamageEffect)effect).GetDamageRange() == Priterix.Effect.DamageRangeEnum.Melee)
                pPlayer.pPlayerEnergyComponent.UseOnce(-1 * manaLeachStat.GetValue());

            if (((DamageEffect)effect).GetDamageRange() == Priterix.Effect.DamageRangeEnum.Melee)
            {
                // Finds the attacker's receiver through the effect's owner; when none is found, no
                // thorn or stun is applied.
                EffectReceiver rec = ((DamageEffect)effect).GetOwner().GetMainComponent().GetComponentInChildren<EffectReceiver>();

                if (rec != null)
                {
                    // One adapter, aimed from player to enemy, carries the thorn damage and stun
                    // duration for both packages below.
                    EffectAdapterDelegate adapter = pPlayer.GetDynamicDirectionEffectAdapter(null, null, pPlayer.GetSimplePlayerToEnemyDirectionCalculator(), johnShieldThornDamage, null, 0, rune_stun_duration);
                    rec.ApplyEffectPackage(m_effectPackage, adapter);

                    if (pPlayer.pRuneManager.HasRune(RuneTypeEnum.JohnShieldBlockingStunsTarget))
                    {
                        // Random.value lies between 0 and 1, so a Chance of 0.25 stuns on roughly
                        // a quarter of melee blocks.
                        if (Random.value < pPlayer.pRuneDataContainer.GetRuneData(RuneTypeEnum.JohnShieldBlockingStunsTarget).Chance)
                            rec.ApplyEffectPackage(this.shieldStunRuneEffectPackage, adapter);
                    }
                }
            }
            // Checked for ranged and melee hits alike, after the feedback and thorns above;
            // returning false is the only path that rejects the effect.
            if (pPlayer.pRuneManager.HasRune(RuneTypeEnum.JohnShieldUsesStaminaButIgnoreAllDamage))
            {
                pPlayer.pPlayerEnergyComponent.UseOnce(this.runeBlockEnergyUse);
                return false;
            }
        }
        return true;
    }

    protected override void Enter(int event_code, object sender, params object[] event_parameters)
    {
        is_in_state_ = true;

        pPlayer.pIsShieldActive = true;
        pPlayer.pPlayerInputsController.SetInputState(Priterix.Player.Input.InputStatesEnum.AimBased);
        pPlayer.pPlayerInputsController.SetCanSetAimAxisOnMoveAxis(false);

        // Must stay paired with RemoveModifier in Exit, or the shield reduction would persist or
        // be added again on each entry.
        shieldReductionStat.pModification.AddModifier(pPlayer.shieldStatModifier);

        // Switches the shown abilities to packages 4 and 5; Exit restores packages 0 and 1.
        pPlayer.pPlayerInputsController.RaiseOnAbilityChanged(pPlayer.pPlayerInputsController.GetAbilityDataPackage(4), true);
        pPlayer.pPlayerInputsController.RaiseOnAbilityChanged(pPlayer.pPlayerInputsController.GetAbilityDataPackage(5), true);

    }
    protected override void Exit(int event_code, object sender, params object[] event_parameters)
    {
        pPlayer.pPlayerInputsController.SetCanSetAimAxisOnMoveAxis(true);


        shieldReductionStat.pModification.RemoveModifier(pPlayer.shieldStatModifier);

        pPlayer.pPlayerInputsController.RaiseOnAbilityChanged(pPlayer.pPlayerInputsController.GetAbilityDataPackage(0), true);
        pPlayer.pPlayerInputsController.RaiseOnAbilityChanged(pPlayer.pPlayerInputsController.GetAbilityDataPackage(1), true);

        pPlayer.pIsShieldActive = false;

        is_in_state_ = false;
    }
    protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
    {
        pPlayer.pLatestAbilityStartTime = Time.pPlayer.pTime;
        pPlayer.pFMODEventHandler.FMODEvent_Player01_ShieldGrab();
    }
    protected override void Update()
    {
        // Checked every frame, so event 91 is pushed on each Update while energy stays at zero or
        // less.
        if (pPlayer.pPlayerEnergyComponent.IsPlayerEnergyZeroOrLess())
        {
            PushEvent(91, null);
        }
    }
    protected override void LateUpdate()
    {
    }
    public override void CheckNotification(object sender, params object[] notification_parameters)
    {
    }
}
