/*
 * Runs Kevin's primary melee swing as a state and feeds it frenzy bonuses. Two stat modifiers are
 * created once, then attached to or detached from the player's stats as frenzy runes are equipped
 * or removed. Each swing rewrites their values from the frenzy component in BeforeFirstUpdate, so
 * the attached stats follow the current stack. A swing that damages anything adds one frenzy stack
 * on Exit. At full stack, a rune can turn the swing into a wider all-around attack by changing the
 * weapon radii between EnableWeapon and Exit.
 */
using Priterix.Player;
using Priterix.Rune;
using UnityEngine;
using Priterix.Weapon;
using ZenraRen;
using Priterix.Effect;
using Priterix.Stat;

public class Son02PAttack01State : PlayerAttackMeleeState
{
	/// <summary>
	/// Set by frenzyHitCheck during the swing; one swing adds one stack however many enemies it
	/// hits.
	/// </summary>
	private bool damagedEnemy;
	/// <summary>
	/// Cycles 1, 2 … 7, 0 and is passed to the animator on each swing.
	/// </summary>
	private int animationNumber;
	
	private KevinFrenzyComponent frenzyComponent;
	private Valrarel.Data.StatModifier frenzy_dmg_stat_modifier_;
	private Valrarel.Data.StatModifier frenzy_crit_stat_modifier_;
	private bool performRuneAttack;
	private float defaultRadius;
	private float defaultOffset;

	/// <summary>
	/// Starts null, so the first swing picks "PrimaryAttack01".
	/// </summary>
	private string weaponAnimation;
	protected override string pWeaponAnimation { get { return weaponAnimation; } }
	/// <summary>
	/// Multiplying by the frenzy attack speed bonus keeps movement during the swing in step with
	/// the faster animation.
	/// </summary>
	protected override float pMoveSpeedChangeFactor { get { return pPlayer.primaryAttackMoveSpeedFactor * frenzyComponent.GetCurrentAttackSpeedFrenzyBonus(); } }
	protected override bool pAimEnabledInitial { get { return false; } }

	public override void InitializeState ()
	{
		base.InitializeState ();

		frenzyComponent = pPlayer.GetComponentInChildren<KevinFrenzyComponent>();
		animationNumber = 1;
		// Starts at neutral values, ×1.0 damage and +0.0 crit, so attaching a modifier changes
		// nothing until a swing writes real bonuses into it.
		frenzy_dmg_stat_modifier_ = new Valrarel.Data.StatModifier( Valrarel.Data.StatModifierType.Multiplying, 1.0f, -1 );
		frenzy_crit_stat_modifier_ = new Valrarel.Data.StatModifier( Valrarel.Data.StatModifierType.Additive, 0.0f, -1 );
		
		pPlayer.OnRuneChanged += OnRuneChange;
	}

	public override void UnloadState()
	{
		base.UnloadState();
		(pPlayer as Kevin).pPrimaryAttackMeleeWeapon.GetComponent<SpriteRenderer>().color = new Color(0.243f, 0.734f, 0.691f);
		(pPlayer as Kevin).frenzyComponent.UpdateTrailBaseColor(new Color(0.67f, 1, 1));
		pPlayer.OnRuneChanged -= OnRuneChange;
	}

	/// <summary>
	/// The same modifier instances are added and removed, so values written to them later reach the
	/// stats only while the matching rune is equipped. Emptying slot 0 restores the default weapon
	/// and trail colors.
	/// </summary>
	private void OnRuneChange( RuneSlotEnum slot, RuneComponentBase prev_rune, RuneComponentBase new_rune )
	{
		var color_change = (pPlayer as Kevin).pPrimaryAttackMeleeWeapon.GetComponent<SpriteRenderer>();
		if( new_rune != null )
		{
			if( new_rune.pRuneEnum == RuneTypeEnum.KevinFrenzyStackCriticalChance )
			{
				pPlayer.pStatsComponent.FindStat( Priterix.Stat.StatEnum.CritChance ).pModification.AddModifier( frenzy_crit_stat_modifier_ );
				color_change.color = new Color(0.686f, 0.376f, 0.011f);
				(pPlayer as Kevin).frenzyComponent.UpdateTrailBaseColor(new Color(1, 0.94f, 0.85f));
			}
			if( new_rune.pRuneEnum == RuneTypeEnum.KevinFrenzyStackDamage )
			{
				pPlayer.pStatsComponent.FindStat( Priterix.Stat.StatEnum.PrimaryAttackDamage ).pModification.AddModifier( frenzy_dmg_stat_modifier_ );
				color_change.color = new Color(0.635f, 0.125f, 0.125f);
				(pPlayer as Kevin).frenzyComponent.UpdateTrailBaseColor(new Color(1, 0.8f, 0.8f));
			}
		}
		else
		{
			if( slot == RuneSlotEnum.RuneSlot0 )
			{
				color_change.color = new Color( 0.243f, 0.734f, 0.691f );
				(pPlayer as Kevin).frenzyComponent.UpdateTrailBaseColor(new Color(0.67f, 1, 1));
			}
		}

		// Detaching the previous rune's modifier keeps a rune swap from leaving its bonus on the
		// stat.
		if( prev_rune != null )
		{
			if( prev_rune.pRuneEnum == RuneTypeEnum.KevinFrenzyStackCriticalChance )
			{
				pPlayer.pStatsComponent.FindStat( Priterix.Stat.StatEnum.CritChance ).pModification.RemoveModifier( frenzy_crit_stat_modifier_ );
			}
			if( prev_rune.pRuneEnum == RuneTypeEnum.KevinFrenzyStackDamage )
			{
				pPlayer.pStatsComponent.FindStat( Priterix.Stat.StatEnum.PrimaryAttackDamage ).pModification.RemoveModifier( frenzy_dmg_stat_modifier_ );
			}
		}
	}

	protected override void Enter(int event_code, object sender, params object[] event_parameters)
	{
		pPlayer.AbilityUsed(PlayerAbilityEnum.Kevin_Primary);
		damagedEnemy = false;
		var weapon = (pPlayer as Kevin).pPrimaryAttackMeleeWeapon;
		// Stores the weapon's radii before the swing so Exit can put them back.
		defaultRadius = weapon.pAimRadius;
		defaultOffset = weapon.pCircleRadius;
		base.Enter(event_code, sender, event_parameters);
	}

	protected override void Exit(int event_code, object sender, params object[] event_parameters)
	{
		pPlayer.pAnimation.SetAnimationSpeed( 1.0f );

		// The crit bonus is zeroed after every swing, so the frenzy crit chance counts only during
		// an attack.
		frenzy_crit_stat_modifier_.pValue = 0.0f;

		var weapon = (pPlayer as Kevin).pPrimaryAttackMeleeWeapon;
		weapon.pAimRadius = defaultRadius;
		weapon.pCircleRadius = defaultOffset;

		// Example: after 7 the next value is (7+1)%8 = 0.
		animationNumber = ( animationNumber + 1 ) % 8;

		if( damagedEnemy == true )
		{
			frenzyComponent.AddFrenzyEffect();
		}

		PushEvent( 120, this );

		// base.Exit runs last, after the stack has been added and event 120 pushed.
		base.Exit(event_code, sender, event_parameters);
	}

	protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
	{
		performRuneAttack = false;
		// The multi-direction roll happens only when the rune is owned and frenzy is at max stack.
		// With a rune chance of 0.25, about a quarter of those swings qualify.
		if( pPlayer.pRuneManager.HasRune( RuneTypeEnum.KevinMaxFrenzyMultiDirectionChance ) == true &&
			frenzyComponent.CheckIsInMaxStack() == true )
		{
			if( UnityEngine.Random.Range(0f, 1f) < pPlayer.pRuneDataContainer.GetRuneData( RuneTypeEnum.KevinMaxFrenzyMultiDirectionChance ).Chance )
			{
				performRuneAttack = true;
			}
		}

		// Alternates between the two animations; after "RuneAttack" neither branch matches it, so
		// the next swing falls back to "PrimaryAttack01".
		if( weaponAnimation == "PrimaryAttack01" )
		{
			weaponAnimation = "PrimaryAttack02";
		}
		else
		{
			weaponAnimation = "PrimaryAttack01";
		}

		if( performRuneAttack == true )
		{
			weaponAnimation = "RuneAttack";
		}

		pPlayer.pAnimation.pAnimator.SetInteger( "PrimaryAttackAnimationNumber", animationNumber );
		pPlayer.pAnimation.SetAnimationSpeed( frenzyComponent.GetCurrentAttackSpeedFrenzyBonus() );

		// Values are written before base.BeforeFirstUpdate and before the weapon is enabled, so
		// this swing's damage and crit use the current stack.
		frenzy_crit_stat_modifier_.pValue = frenzyComponent.GetCurrentCritChanceFrenzyBonus();
		frenzy_dmg_stat_modifier_.pValue = frenzyComponent.GetCurrentDamageFrenzyBonus();

		pPlayer.pAnimation.Play( "NewPrimaryAttack" );
		pPlayer.pLatestPrimaryAttackStartTime = Time.pPlayer.pTime;

		base.BeforeFirstUpdate(event_code, sender, event_parameters);
	}

	/// <summary>
	/// Passed as the damage-done callback; only the fact that a hit happened is recorded.
	/// </summary>
	public void frenzyHitCheck( UnityEngine.MonoBehaviour damaged_component, DamageEffect damage_effect, float applied_damage, bool is_dead )
	{
		damagedEnemy = true;
	}

	protected override void EnableWeapon()
	{
		var kevin = pPlayer as Kevin;
		var weapon = kevin.pPrimaryAttackMeleeWeapon;
		// Captures the radii again right before any change, so Exit restores what the weapon had
		// at this point.
		defaultRadius = weapon.pAimRadius;
		defaultOffset = weapon.pCircleRadius;
		if( performRuneAttack == true )
		{
			weapon.pAimRadius = 0.0f;
			// The rune attack sets the aim radius to zero and pushes the circle outward. Example:
			// aim radius 2 and circle radius 1 become 0 and 2.8.
			weapon.pCircleRadius = defaultRadius * 0.9f + defaultOffset;
		}

		weapon.SetDirection(pWeaponDirection);
		// Uses Kevin's adapter, so hits on poisoned targets get the poison multiplier; no
		// over-time damage or halt stat is passed.
		weapon.EnableWeapon( kevin.GetKevinPrimaryAttackEffectAdapter( null, frenzyHitCheck, pWeaponDirection, kevin.GetPrimaryAttackDamageStat(), null, kevin.GetPrimaryAttackPushSpeed(), null ) );
	}

	protected override void DisableWeapon()
	{
		var kevin = pPlayer as Kevin;
		var weapon = kevin.pPrimaryAttackMeleeWeapon;
		weapon.DisableWeapon();
	}
}
