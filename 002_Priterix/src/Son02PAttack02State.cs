/*
 * Runs Kevin's second primary melee swing as a state. A hit recorded through frenzyHitCheck adds
 * one frenzy stack on Exit, which also resets the attack chain to the first attack. Unlike the
 * first swing, it plays a fixed animation, leaves move speed free of any frenzy bonus and builds
 * its effects through the player's general GetEffectAdapter rather than Kevin's poison-scaling
 * adapter.
 */
using Priterix.Player;
using UnityEngine;
using Priterix.Weapon;
using Priterix.Utilities;
using ZenraRen;
using Priterix.Effect;

public class Son02PAttack02State : PlayerAttackMeleeState
{
	private bool damagedEnemy;

	private KevinFrenzyComponent frenzyComponent;

	protected override string pWeaponAnimation { get { return "PrimaryAttack02"; } }
	protected override float pMoveSpeedChangeFactor { get { return pPlayer.primaryAttackMoveSpeedFactor; } }
	protected override bool pAimEnabledInitial { get { return false; } }

	public override void InitializeState ()
	{
		base.InitializeState();
		frenzyComponent = pPlayer.GetComponentInChildren<KevinFrenzyComponent>();
	}

	protected override void Enter(int event_code, object sender, params object[] event_parameters)
	{
		damagedEnemy = false;
		base.Enter(event_code, sender, event_parameters);
	}

	protected override void Exit(int event_code, object sender, params object[] event_parameters)
	{
		// Puts the weapon animator and the player animation back to normal speed, so the next
		// state starts at speed 1.
		weapon_animator_time_applier_.pRelativeSpeed		= 1.0f;
		pPlayer.pAnimation.SetAnimationSpeed( 1.0f );

		// Sends the next primary input back to the first attack.
		pPlayer.pNextAttackNumber	= 1;

		// Add frenzy count if damaged an enemy
		if( damagedEnemy == true )
		{
			frenzyComponent.AddFrenzyEffect();
		}

		base.Exit(event_code, sender, event_parameters);
	}

	protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
	{
		pPlayer.pAnimation.Play("PrimaryAttack02");
		pPlayer.pLatestPrimaryAttackStartTime = Time.pPlayer.pTime;

		base.BeforeFirstUpdate(event_code, sender, event_parameters);
	}

	public void frenzyHitCheck( UnityEngine.MonoBehaviour damaged_component, DamageEffect damage_effect, float applied_damage, bool is_dead )
	{
		damagedEnemy = true;
	}

	protected override void EnableWeapon()
	{
		var kevin = pPlayer as Kevin;
		var weapon = kevin.pPrimaryAttackMeleeWeapon;
		weapon.SetDirection(pWeaponDirection);
		// Bypasses GetKevinPrimaryAttackEffectAdapter, so the poison damage multiplier is not
		// applied to this swing's hits.
		weapon.EnableWeapon( pPlayer.GetEffectAdapter( null, frenzyHitCheck, pWeaponDirection, kevin.GetPrimaryAttackDamageStat(), null, kevin.GetPrimaryAttackPushSpeed(), null ) );
	}

	protected override void DisableWeapon()
	{
		var kevin = pPlayer as Kevin;
		var weapon = kevin.pPrimaryAttackMeleeWeapon;
		weapon.DisableWeapon();
	}
}
