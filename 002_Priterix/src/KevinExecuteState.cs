/*
 * A melee attack state that plays the "Execute" animation and, through its EnableWeapon and
 * DisableWeapon overrides, turns a cone weapon on and off along the weapon direction. The weapon's
 * damage comes from the execute damage stat and the execute bleed damage stat, both looked up once
 * in InitializeState. InitializeState also subscribes to rune changes until UnloadState.
 * isStateActive is true only between Enter and Exit, so the vampirism damage handler heals only
 * for damage dealt while this state runs. A max-frenzy rune may also fill the Kevin player's
 * frenzy meter each time the weapon is enabled.
 */
using UnityEngine;
using Priterix.Player;
using Priterix.Weapon;
using ZenraRen;

using Priterix.Rune;
using Priterix.CameraManager;



public class KevinExecuteState : PlayerAttackMeleeState {
	[ExposeField]
	private ConeWeaponComponent execute_melee_weapon_ = null;

    bool isStateActive = false;

    Valrarel.Data.IStat ExecuteStat;
    Valrarel.Data.IStat ExecuteBleedDamageStat;

    public KevinExecuteState()
		: base ()
	{
	}

	protected override string pWeaponAnimation {
		get {
			return "ExecuteWeapon";
		}
	}

	protected override float pMoveSpeedChangeFactor {
		get {
			return 0F;
		}
	}

	protected override bool pAimEnabledInitial {
		get { return false; }
	}

	#region State

	public override void InitializeState() {
		base.InitializeState();

        ExecuteStat = pPlayer.pStatsComponent.FindStat(Priterix.Stat.StatEnum.KevinExecuteDamage);
        ExecuteBleedDamageStat = pPlayer.pStatsComponent.FindStat(Priterix.Stat.StatEnum.KevinExecuteBleedDamage);

        isStateActive = false;

        pPlayer.OnRuneChanged += OnRuneChange;
	}

	public override void UnloadState() {
		base.UnloadState();

        pPlayer.OnRuneChanged -= OnRuneChange;
	}

    /// <summary>
    /// The vampirism handler is added when that rune arrives in new_rune and removed when it leaves
    /// in prev_rune. When a slot change brings the rune in and takes it out in the same call, the
    /// add runs before the remove.
    /// </summary>
    void OnRuneChange(RuneSlotEnum slot, RuneComponentBase prev_rune, RuneComponentBase new_rune)
    {
        if (new_rune != null && new_rune.pRuneEnum == RuneTypeEnum.KevinExecuteVampirism)
        {
            pPlayer.AddDamageDoneMethod(Player_OnDamageDone);
        }
        if (prev_rune != null && prev_rune.pRuneEnum == RuneTypeEnum.KevinExecuteVampirism)
        {
            pPlayer.RemoveDamageDoneMethod(Player_OnDamageDone);
        }
    }

    /// <summary>
    /// Heals by the absolute value of damage times the rune's heal_factor. For example, 40 damage
    /// with heal_factor 0.1 heals 4. Damage dealt outside this state heals nothing.
    /// </summary>
    void Player_OnDamageDone(MonoBehaviour damagedComponent, Priterix.Effect.DamageEffect damageEffect, float applyedDamage)
    {
        if (isStateActive)
        {
            pPlayer.pHealth.ChangePointByAmountWithoutShowingVFX(Mathf.Abs(applyedDamage * pPlayer.pRuneDataContainer.GetRuneData(RuneTypeEnum.KevinExecuteVampirism).GetParameter("heal_factor")));
        }
    }

	protected override void Enter (int event_code, object sender, params object[] event_parameters)
	{
		base.Enter (event_code, sender, event_parameters);
		pPlayer.AbilityUsed(Priterix.Player.PlayerAbilityEnum.Kevin_Execute);
		pPlayer.pSpriteRenderer.color = new Color(1F, 1F, 1F, 1F);


        isStateActive = true;

		PushEvent (123, this);
	}

	protected override void Exit (int event_code, object sender, params object[] event_parameters)
	{
		// Cleared before base Exit so the damage handler stops healing as soon as the state begins
		// leaving.
		isStateActive = false;
		PushEvent (120, this);
		base.Exit (event_code, sender, event_parameters);
	}

	protected override void BeforeFirstUpdate (int event_code, object sender, params object[] event_parameters)
	{
		pPlayer.pAnimation.Play ("Execute", Priterix.FaceDirectionMode.None);
		base.BeforeFirstUpdate (event_code, sender, event_parameters);
	}

	#endregion

	#region PlayerAttackMeleeState

	protected override void EnableWeapon() {
		// The cast is used only to reach the frenzy component below.
		Kevin kevin = pPlayer as Kevin;

        CameraShakeComponent.sSingleton.HeavyAttackShake(CameraShakeTypeEnum.Perlin);

        execute_melee_weapon_.SetDirection(pWeaponDirection);
        execute_melee_weapon_.EnableWeapon(pPlayer.GetEffectAdapter(null, null, pWeaponDirection, ExecuteStat, ExecuteBleedDamageStat, 0f), pWeaponDirection);

		// Frenzy is filled when a roll of Random.Range(0, 1) falls below the rune's Chance. For
		// example, a Chance of 0.25 gives a one-in-four chance on each weapon enable.
		if (pPlayer.pRuneManager.HasRune(RuneTypeEnum.KevinExecuteMaxFrenzy)) {
			if (Random.Range(0F, 1F) < pPlayer.pRuneDataContainer.GetRuneData(RuneTypeEnum.KevinExecuteMaxFrenzy).Chance) {
				kevin.frenzyComponent.SetFrenzyToMax();
			}
		}

	}

	protected override void DisableWeapon() {
		execute_melee_weapon_.DisableWeapon();
	}

	#endregion

}
