/*
 * Runs one swing of the Father character's primary melee combo and applies the primary-attack
 * runes to it. InitializeState reads rune parameters and subscribes OnRuneChange, which adds or
 * removes stat modifiers and effects as runes are equipped or unequipped. EnableWeapon then sets
 * the shared modifier values from energy and target counts, and arms the circle weapon with
 * DamageDone as its hit callback. Enter reads pNextAttackNumber, BeforeFirstUpdate picks the 01 or
 * 02 animation from it, and Exit sets the next number to 2. Animation notifications end the swing
 * and open or close the primary attack input cache.
 */
using UnityEngine;
using Valrarel.Data;
using Priterix;
using Priterix.Stat;
using Priterix.Player;
using Priterix.Rune;
using Priterix.Effect;
using Priterix.Weapon;


public class FatherPrimaryAttack01State : PlayerAttackMeleeState
{
	public FatherPrimaryAttack01State ()
	{
	}
	
	/// <summary>
	/// Copy of pNextAttackNumber taken in Enter. 1 plays PrimaryAttack01 and any other value plays
	/// PrimaryAttack02. It is also sent with the animation-end event.
	/// </summary>
	int next_animation_number;
	
	/// <summary>
	/// Starts as PrimaryAttack02 but is rebuilt in each BeforeFirstUpdate, so rune suffixes from an
	/// earlier swing never pile up.
	/// </summary>
	string weaponAnimation = "PrimaryAttack02";
	/// <summary>
	/// Returns the name built in BeforeFirstUpdate, such as PrimaryAttack01BleedMagical when both
	/// the bleed and magical runes are owned.
	/// </summary>
	protected override string pWeaponAnimation
	{
		get
		{
			return weaponAnimation;
		}
	}

	/// <summary>
	/// Energy change applied on each hit while the stamina-drain rune is owned, read from its
	/// drain_amount parameter.
	/// </summary>
	float runeStaminaDrainAmount;
	/// <summary>
	/// Base and per-target parts of the target-count rune. EnableWeapon sets
	/// noEnemiesBonusRune.pValue to base + bonus × targets.
	/// </summary>
	float noEnemiesBonusRuneBaseValue;
	float noEnemiesBonusRuneBonusValue;
	/// <summary>
	/// One modifier instance that OnRuneChange adds to the PrimaryAttackDamage stat. EnableWeapon
	/// changes its value in place, so the stat follows without the modifier being added again.
	/// </summary>
	StatModifier noEnemiesBonusRune;
	Valrarel.Data.IStat baseDamage;
	/// <summary>
	/// Multiplying modifier whose value stays 1, meaning no change, unless EnableWeapon finds
	/// enough energy for the magical rune.
	/// </summary>
	StatModifier magicalDamageStatModifier;
	/// <summary>
	/// Caches rune parameters and the Father base damage stat. The two modifiers created here are
	/// the same instances OnRuneChange later adds and removes.
	/// </summary>
	public override void InitializeState()
	{
		base.InitializeState();
		
		pPlayer.OnRuneChanged += OnRuneChange;
		
		runeStaminaDrainAmount = pPlayer.pRuneDataContainer.GetRuneData(RuneTypeEnum.JohnPrimaryAttackLessDmgStaminaDrain).GetParameter("drain_amount");
		// Holds zero until EnableWeapon builds the divided damage for a swing.
		DamageDividedByEnemiesRuneStat = new ConstStat(0f);
		DamageDividedByEnemiesRuneBonusDmg = pPlayer.pRuneDataContainer.GetRuneData(RuneTypeEnum.JohnPrimaryAttackDividedByNoEnemies).GetParameter("bonus_value");
		
		baseDamage = StatStaticDataContainer.sSingleton.GetPlayerStat(PlayerCharacterEnum.FATHER, StatEnum.BaseDamage);
		
		magicalDamageStatModifier = new StatModifier(StatModifierType.Multiplying, 1f);
		magicalModifierValue = pPlayer.pRuneDataContainer.GetRuneData(RuneTypeEnum.JohnPrimaryAttackMagicalAttacks).GetParameter("bonus_multiplier_value");
		
		magicalEnergyUseAmount = pPlayer.pRuneDataContainer.GetRuneData(RuneTypeEnum.JohnPrimaryAttackMagicalAttacks).GetParameter("magic_use");
		
		noEnemiesBonusRune = pPlayer.pRuneDataContainer.GetRuneData(RuneTypeEnum.JohnPrimaryAttackBonusNoOfEnemiesHit).GetModifier(StatEnum.PrimaryAttackDamage);
		noEnemiesBonusRuneBaseValue = pPlayer.pRuneDataContainer.GetRuneData(RuneTypeEnum.JohnPrimaryAttackBonusNoOfEnemiesHit).GetParameter("base_value");
		noEnemiesBonusRuneBonusValue = pPlayer.pRuneDataContainer.GetRuneData(RuneTypeEnum.JohnPrimaryAttackBonusNoOfEnemiesHit).GetParameter("bonus_value");
		
		heavensGraceChance = pPlayer.pStatsComponent.FindStat(StatEnum.JohnHeavensGraceChance);
	}
	
	/// <summary>
	/// Unsubscribes so the player's rune event no longer reaches this state after it is unloaded.
	/// </summary>
	public override void UnloadState()
	{
		base.UnloadState();
		pPlayer.OnRuneChanged -= OnRuneChange;
	}
	
	/// <summary>
	/// Equipping a rune adds its modifiers and effects, and unequipping removes them. The new rune
	/// is handled before the previous one, and either may be null when a slot is filled or emptied.
	/// Bleed also sets the rune effect package on the primary melee weapon. The magical and
	/// target-count runes reuse this state's own modifier instances.
	/// </summary>
	void OnRuneChange (RuneSlotEnum slot, RuneComponentBase prev_rune, RuneComponentBase new_rune)
	{
		if(new_rune != null)
		{
			if(new_rune.pRuneEnum == RuneTypeEnum.JohnPrimaryAttackBleed)
			{
				pPlayer.ApplyRuneEffectPackage(pPlayer.pRuneDataContainer.GetRuneData(RuneTypeEnum.JohnPrimaryAttackBleed).effectPackage, (pPlayer as Priterix.Player.Father).pPrimaryAttackMeleeWeapon);
				pPlayer.ApplyRuneModifier(pPlayer.pRuneDataContainer.GetRuneData(RuneTypeEnum.JohnPrimaryAttackBleed).modifiers);
			}
			if(new_rune.pRuneEnum == RuneTypeEnum.JohnPrimaryAttackPushback)
			{
				pPlayer.ApplyRuneModifier(pPlayer.pRuneDataContainer.GetRuneData(RuneTypeEnum.JohnPrimaryAttackPushback).modifiers);
			}
			if(new_rune.pRuneEnum == RuneTypeEnum.JohnPrimaryAttackLessDmgStaminaDrain)
			{
				pPlayer.ApplyRuneModifier(pPlayer.pRuneDataContainer.GetRuneData(RuneTypeEnum.JohnPrimaryAttackLessDmgStaminaDrain).modifiers);
			}
			if(new_rune.pRuneEnum == RuneTypeEnum.JohnPrimaryAttackMagicalAttacks)
			{
				pPlayer.pStatsComponent.FindStat(StatEnum.PrimaryAttackDamage).pModification.AddModifier(magicalDamageStatModifier);
			}
			if(new_rune.pRuneEnum == RuneTypeEnum.JohnPrimaryAttackBonusNoOfEnemiesHit)
			{
				pPlayer.pStatsComponent.FindStat(StatEnum.PrimaryAttackDamage).pModification.AddModifier(noEnemiesBonusRune);
			}
		}
		if(prev_rune != null)
		{
			if(prev_rune.pRuneEnum == RuneTypeEnum.JohnPrimaryAttackBleed)
			{
				pPlayer.ResetRuneEffectPackage((pPlayer as Priterix.Player.Father).pPrimaryAttackMeleeWeapon);
				pPlayer.RemoveRuneModifier(pPlayer.pRuneDataContainer.GetRuneData(RuneTypeEnum.JohnPrimaryAttackBleed).modifiers);
			}
			if(prev_rune.pRuneEnum == RuneTypeEnum.JohnPrimaryAttackPushback)
			{
				pPlayer.RemoveRuneModifier(pPlayer.pRuneDataContainer.GetRuneData(RuneTypeEnum.JohnPrimaryAttackPushback).modifiers);
			}
			if(prev_rune.pRuneEnum == RuneTypeEnum.JohnPrimaryAttackLessDmgStaminaDrain)
			{
				pPlayer.RemoveRuneModifier(pPlayer.pRuneDataContainer.GetRuneData(RuneTypeEnum.JohnPrimaryAttackLessDmgStaminaDrain).modifiers);
			}
			if(prev_rune.pRuneEnum == RuneTypeEnum.JohnPrimaryAttackMagicalAttacks)
			{
				pPlayer.pStatsComponent.FindStat(StatEnum.PrimaryAttackDamage).pModification.RemoveModifier(magicalDamageStatModifier);
			}
			if(prev_rune.pRuneEnum == RuneTypeEnum.JohnPrimaryAttackBonusNoOfEnemiesHit)
			{
				pPlayer.pStatsComponent.FindStat(StatEnum.PrimaryAttackDamage).pModification.RemoveModifier(noEnemiesBonusRune);
			}
		}
	}
	
	bool drain_visual_played_;
	bool first_damage_done_;
	Valrarel.Data.IStat heavensGraceChance;
	/// <summary>
	/// Hit callback passed to the weapon's effect adapter and run for each damaged target. Per-hit
	/// rune effects fire every time, while the drain visual and the Heaven's Grace roll happen at
	/// most once per swing, gated by flags reset in Enter.
	/// </summary>
	void DamageDone(MonoBehaviour damaged_component, DamageEffect damage_effect, float applied_damage, bool is_dead) {

        if (pPlayer.pRuneManager.HasRune(RuneTypeEnum.JohnPrimaryAttackLessDmgStaminaDrain))
		{
			pPlayer.pPlayerEnergyComponent.ChangePlayerEnergy(runeStaminaDrainAmount);
			
			// Only the first hit of a swing spawns the drain visual, placed 2.5 units above the
			// rune parent.
			if(!drain_visual_played_)
			{
				drain_visual_played_ = true;
				GameObject drain_visual = pPlayer.pRuneDataContainer.GetRuneData(RuneTypeEnum.JohnPrimaryAttackLessDmgStaminaDrain).prefab_handle.AcquireInstance();
				drain_visual.transform.parent = pPlayer.pRuneManager.runes_parent_;
				drain_visual.transform.position = pPlayer.pRuneManager.runes_parent_.position + Vector3.up * 2.5f;
			}
		}
		
		if(pPlayer.pRuneManager.HasRune(RuneTypeEnum.JohnPrimaryAttackMagicalAttacks))
		{
			pPlayer.pPlayerEnergyComponent.UseOnce(magicalEnergyUseAmount);
		}
		
		// Drops a sword at the struck target only when this hit is critical.
		if(pPlayer.pRuneManager.HasRune(RuneTypeEnum.JohnPrimaryAttackHeavenlySwordOnCrit) 
			&& damage_effect.GetIsCritical())
		{
			(pPlayer as global::Priterix.Player.Father).SwordFall(damaged_component.transform.position, null, 0f, 0f);
		}
		
		if(pPlayer.pRuneManager.HasRune(RuneTypeEnum.JohnPrimaryAttackPushback))
		{
			GameObject pushback_visual = pPlayer.pRuneDataContainer.GetRuneData(RuneTypeEnum.JohnPrimaryAttackPushback).prefab_handle.AcquireInstance();
			pushback_visual.transform.position = damaged_component.transform.position;
			// Rotates the pushback visual to point from player to target. A target offset of (1,
			// 1) gives an atan2 of 45 degrees.
			Vector2 diff = damaged_component.transform.position - pPlayer.transform.position;
			pushback_visual.transform.rotation = Quaternion.Euler(0f, 0f, (Mathf.Atan2(diff.normalized.y, diff.normalized.x)	* Mathf.Rad2Deg));

        }
		// The grace roll happens only on the first hit of a swing and only if the status is not
		// already active. With a chance stat of 0.25, roughly a quarter of swings grant it.
		if(first_damage_done_)
		{
			first_damage_done_ = false;
			if(!(pPlayer as Priterix.Player.Father).pStatusEffectManager.CheckSymbol(StatusEffectSymbolEnum.JohnHeavensGrace))
			{
				if(Random.Range(0f, 1f) < heavensGraceChance.GetValue())
				{
					Debug.Log("John Heaven Grace");
					(pPlayer as global::Priterix.Player.Father).pMainEffectReceiver
						.ApplyEffect(new StatusEffect(10f, StatusEffectSymbolEnum.JohnHeavensGrace, true, StatusEffectAddMode.Ignore));
				}
			}
		}
		
		// Every hit shakes the camera, including repeated hits in one swing.
		Priterix.CameraManager.CameraShakeComponent.sSingleton.AttackShake(Priterix.CameraManager.CameraShakeTypeEnum.Perlin, 0.2f, 0.06f, 2f);
	}
	
	float magicalModifierValue;
	float magicalEnergyUseAmount;
	
	/// <summary>
	/// Rebuilt as a new ConstStat in each EnableWeapon, so its value is fixed when the weapon is
	/// armed.
	/// </summary>
	ConstStat DamageDividedByEnemiesRuneStat;
	float DamageDividedByEnemiesRuneBonusDmg;
	
	/// <summary>
	/// The attack number is read before base.Enter runs. The per-swing flags are then reset so the
	/// next hit counts as the first.
	/// </summary>
	protected override void Enter(int event_code, object sender, params object[] event_parameters)
	{
		next_animation_number = (pPlayer as Priterix.Player.Father).pNextAttackNumber;
		base.Enter (event_code, sender, event_parameters);
		
		drain_visual_played_ = false;
		first_damage_done_ = true;
	}
	
	/// <summary>
	/// After this swing, the next combo attack is set to number 2.
	/// </summary>
	protected override void Exit (int event_code, object sender, params object[] event_parameters)
	{
		pPlayer.pNextAttackNumber = 2;
		base.Exit (event_code, sender, event_parameters);
	}
	/// <summary>
	/// Picks the animation and weapon animation name from the stored attack number. For example,
	/// number 1 with the bleed rune gives PrimaryAttack01Bleed. It then records the attack start
	/// time and disables sprint.
	/// </summary>
	protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
	{
		base.BeforeFirstUpdate (event_code, sender, event_parameters);
		if(next_animation_number == 1)
		{
			pPlayer.pAnimation.Play("PrimaryAttack01");
			weaponAnimation = "PrimaryAttack01";
		}
		else
		{
			pPlayer.pAnimation.Play("PrimaryAttack02");
			weaponAnimation = "PrimaryAttack02";
		}
		
		if(pPlayer.pRuneManager.HasRune(RuneTypeEnum.JohnPrimaryAttackBleed))
		{
			weaponAnimation += "Bleed";
		}
		if(pPlayer.pRuneManager.HasRune(RuneTypeEnum.JohnPrimaryAttackMagicalAttacks))
		{
			weaponAnimation += "Magical";
		}
		
	    pPlayer.pLatestPrimaryAttackStartTime = Time.pPlayer.pTime;
	    pPlayer.SetSprintEnabled(false);
	}

	protected override float pMoveSpeedChangeFactor {
		get {
			return pPlayer.primaryAttackMoveSpeedFactor;
		}
	}
	
	protected override bool pAimEnabledInitial {
		get {
			return false;
		}
	}

	/// <summary>
	/// Refreshes the rune-driven modifier and stat values before enabling the weapon, so each swing
	/// uses values computed at this moment.
	/// </summary>
	protected override void EnableWeapon ()
	{
		Priterix.Player.Father father = pPlayer as Priterix.Player.Father;
		CircleWeaponComponent circle_weapon = father.pPrimaryAttackMeleeWeapon;
		
		if(pPlayer.pRuneManager.HasRune(RuneTypeEnum.JohnPrimaryAttackMagicalAttacks))
		{
			// With enough energy the magical multiplier applies. Otherwise it is reset to 1, so an
			// earlier swing's boost does not carry over.
			if(pPlayer.pPlayerEnergyComponent.IsPlayerEnergyGreaterOrEqualTo(magicalEnergyUseAmount))
			{
				magicalDamageStatModifier.pValue = magicalModifierValue;
			}
			else
			{
				magicalDamageStatModifier.pValue = 1f;
			}
		}
		
		// The direction is set before the target counts below are taken.
		circle_weapon.SetDirection(pWeaponDirection);
		if(pPlayer.pRuneManager.HasRune(RuneTypeEnum.JohnPrimaryAttackBonusNoOfEnemiesHit))
		{
			// For example, 3 targets gives base + 3 × bonus.
			noEnemiesBonusRune.pValue = noEnemiesBonusRuneBaseValue + noEnemiesBonusRuneBonusValue * circle_weapon.CheckNumberOfTargets();
		}
		
		if(pPlayer.pRuneManager.HasRune(RuneTypeEnum.JohnPrimaryAttackDividedByNoEnemies))
		{
			// Damage is base damage times the rune bonus, divided by targets/1.5 but never by less
			// than 1. So 1 target divides by 1, 3 targets by 2 and 6 targets by 4.
			DamageDividedByEnemiesRuneStat = new ConstStat(baseDamage.GetValue() * DamageDividedByEnemiesRuneBonusDmg / Mathf.Max(circle_weapon.CheckNumberOfTargets()/1.5f, 1f));
			// The divided stat replaces the usual primary damage stat. The bleed and push inputs
			// are the same in both branches.
			circle_weapon.EnableWeapon (pPlayer.GetEffectAdapter(null, DamageDone, pWeaponDirection, DamageDividedByEnemiesRuneStat, father.pStatsComponent.FindStat(StatEnum.PrimaryAttackBleedDamage), father.GetPrimaryAttackPushSpeed()));
		}
		else
		{
			circle_weapon.EnableWeapon (pPlayer.GetEffectAdapter(null, DamageDone, pWeaponDirection, father.GetPrimaryAttackDamageStat(), father.pStatsComponent.FindStat(StatEnum.PrimaryAttackBleedDamage), father.GetPrimaryAttackPushSpeed()));
		}
	}

	protected override void DisableWeapon ()
	{
		Priterix.Player.Father father = pPlayer as Priterix.Player.Father;
		CircleWeaponComponent circle_weapon = father.pPrimaryAttackMeleeWeapon;
		circle_weapon.DisableWeapon ();
	}

	/// <summary>
	/// Ignores empty notifications. Animation end pushes AbilityAnimationEnd with the current
	/// attack number, and the cache notifications open or close the primary attack input cache.
	/// </summary>
	public override void CheckNotification (object sender, params object[] notification_parameters)
	{
		base.CheckNotification(sender, notification_parameters);
		if(notification_parameters.Length == 0)
		{
			return;
		}
		Priterix_NotificationsEnum notificationEnum = (Priterix_NotificationsEnum)notification_parameters[0];
		switch(notificationEnum)
		{
		case Priterix_NotificationsEnum.ANIMATION_NOTIFY_END:
			PushEvent((int)Father.Behaviours.AbilityAnimationEnd, this, next_animation_number);
			break;
		case Priterix_NotificationsEnum.ANIMATION_CACHE_ENABLE:
			pPlayer.pPlayerInputsController.EnablePrimaryAttackCache(true);
			break;
		case Priterix_NotificationsEnum.ANIMATION_CACHE_DISABLE:
			pPlayer.pPlayerInputsController.DisablePrimaryAttackCache();
			break;
		}
	}
}
