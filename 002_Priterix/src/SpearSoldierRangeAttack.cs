/*
 * Drives the spear soldier's throw on top of the shared shoot state. It aims the shooting logic at
 * the soldier's range weapon and uses the secondary attack damage stat. The weapon is shown and
 * hit animations are switched off from Enter until Exit. Body and weapon clips are started before
 * the base first update runs.
 */
using UnityEngine;
using ZenraRen;
using Valrarel.Utilities;
using Priterix;
using Priterix.Enemy;
using Valrarel;
using Priterix.Weapon;

public class SpearSoldierRangeAttack : EnemyAttackShootState {

	[ExposeField]
	private Animator weapon_animator_;
	protected override RangeWeaponComponent pRangeWeapon {
		get {
			return (this.pEnemy as Priterix.Enemy.SpearSoldier).pAttackRangeWeapon;}
	}

	public override void InitializeState ()
	{
		base.InitializeState ();

		// The base initialization runs first, so this stat is the one left in damage_stat_ for the
		// throw.
		damage_stat_ = pEnemy.pStatsComponent.FindStat (Priterix.Stat.StatEnum.SecondaryAttackDamage);
	}

	protected override void Enter (int event_code, object sender, params object[] event_parameters)
	{
		base.Enter (event_code, sender, event_parameters);
		pEnemy.SetIsHitAnimationEnabled (false);	
		(this.pEnemy as Priterix.Enemy.SpearSoldier).pAttackRangeWeapon.Show ();
	}

	protected override void Exit (int event_code, object sender, params object[] event_parameters)
	{
		base.Exit (event_code, sender, event_parameters);

		// Exit always turns hit animations back on, matching Enter, so a throw that is cut short
		// does not leave them off.
		pEnemy.SetIsHitAnimationEnabled (true);	

		(this.pEnemy as Priterix.Enemy.SpearSoldier).pAttackRangeWeapon.Hide ();
	}

	protected override void BeforeFirstUpdate (int event_code, object sender, params object[] event_parameters)
	{
		weapon_animator_.Play (Priterix.Enemy.EnemyAnimationStates.SpearSoldier.sShoot);
		(this.pEnemy as Priterix.Enemy.SpearSoldier).pAnimator.Play (Priterix.Enemy.EnemyAnimationStates.SpearSoldier.sRangeAttack);

		// The clips start before the base call, so the base first-update logic sees both shoot
		// animations already playing.
		base.BeforeFirstUpdate (event_code, sender, event_parameters);
	}
}
