/*
 * Handles the aim wind-up before a spear throw. While it is active it shows the range weapon and
 * adds a modifier to the hit-cancel resist stat. Each frame it turns the weapon toward the current
 * direction. Exit hides the weapon and removes the same modifier, and both base switches are
 * turned on.
 */
using Valrarel;
using Valrarel.Utilities;
using ZenraRen;
using UnityEngine;
using Priterix.Enemy;
using Priterix.Stat;
using Priterix.Weapon;
using Valrarel.Data;

public class SpearSoldierRangeAttackStart : EnemyAttackStartState {
	[ExposeField]
	private Animator weapon_animator_;

	[ExposeField]
	private StatModifier RangeAttackHitCancelModifer;

	protected override bool pDisableHit {
		get {return true;}
	}
	protected override bool pSetFaceDirectionInUpdate {
		get {return true;}
	}

	protected override void Enter(int event_code, object sender, params object[] event_parameters)
	{
		base.Enter (event_code, sender, event_parameters);
		(this.pEnemy as Priterix.Enemy.SpearSoldier).pAttackRangeWeapon.Show ();

		// The same modifier instance is removed in Exit, so Enter and Exit must stay paired or the
		// resist bonus would outlast the wind-up.
		pEnemy.pStatsComponent.FindStat(StatEnum.HitCancelResist).pModification.AddModifier(RangeAttackHitCancelModifer);

	}

	protected override void Exit(int event_code, object sender, params object[] event_parameters)
	{
		base.Exit (event_code, sender, event_parameters);

		(this.pEnemy as Priterix.Enemy.SpearSoldier).pAttackRangeWeapon.Hide ();

		pEnemy.pStatsComponent.FindStat(StatEnum.HitCancelResist).pModification.RemoveModifier(RangeAttackHitCancelModifer);

	}

	protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
	{
		base.BeforeFirstUpdate (event_code, sender, event_parameters);

		pEnemy.pAnimator.Play (Priterix.Enemy.EnemyAnimationStates.SpearSoldier.sRangeAttackStart);
		weapon_animator_.Play (Priterix.Enemy.EnemyAnimationStates.SpearSoldier.sAim);
	}

	protected override void Update()
	{
		// The weapon is re-aimed to pDirection every frame after the base update, passing false as
		// SetDirection's second argument.
		base.Update ();

		(pEnemy as Priterix.Enemy.SpearSoldier).pAttackRangeWeapon.SetDirection(pDirection, false);
	}
}
