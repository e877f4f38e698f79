/*
 * Runs Kevin's secondary ranged attack on top of PlayerAttackShootState, supplying his range
 * weapon, damage stat, push speed and range factor through overridden properties. It halves move
 * speed, starts with aiming on, plays the secondary animation and records its start time, and
 * resets the attack chain on Exit.
 */
using UnityEngine;
using Priterix.Player;
using Priterix.Weapon;
using Priterix.Effect;
using ZenraRen;

public class Son02SAttackState : PlayerAttackShootState
{
	protected override Priterix.RangeWeaponComponent pRangeWeapon { get { return ( pPlayer as Kevin ).pSecondaryAttackRangeWeapon; } }
	protected override float pRangeFactor { get { return pPlayer.GetSecondaryAttackRangeFactor(); } }
	protected override float pMoveSpeedChangeFactor { get { return 0.5f; } }
	protected override bool pAimEnabledInitial { get { return true; } }
	protected override Valrarel.Data.IStat pDamageStat { get { return pPlayer.GetSecondaryAttackDamageStat(); } }
	protected override float pPushSpeed { get { return pPlayer.GetSecondaryAttackPushSpeed(); } }

	protected override void Exit(int event_code, object sender, params object[] event_parameters)
	{
		base.Exit(event_code, sender, event_parameters);

		// Set after base.Exit, so the reset to the first attack is not overwritten by the base
		// exit logic.
		pPlayer.pNextAttackNumber	= 1;
	}

	protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
	{
		pPlayer.pAnimation.Play("SecondaryAttack");
		pPlayer.pLatestSecondaryAttackStartTime = Time.pPlayer.pTime;

		base.BeforeFirstUpdate(event_code, sender, event_parameters);
	}
	/// <summary>
	/// Returning null means no per-hit callback is registered for the shots.
	/// </summary>
	protected override DamageDoneDelegate GetDamageDoneCallback()
	{
		return null;
	}

	/// <summary>
	/// The empty override keeps the base class's Update body from running in this state.
	/// </summary>
	protected override void Update ()
	{
	}
}
