/*
 * Ranged shoot attack that fires through the DarkShaman's range weapon and turns hit animations
 * off while it is active.
 */
using UnityEngine;
using Priterix.Enemy;

public class DarkShamanAttackState : EnemyAttackShootState
{
	#region property

	protected override Priterix.RangeWeaponComponent pRangeWeapon
	{
		get
		{
			// The as cast yields null for any enemy that is not a DarkShaman, so this state
			// requires pEnemy to be one.
			return (pEnemy as Priterix.Enemy.DarkShaman).pAttackRangeWeapon;
		}
	}	

	#endregion


	#region methods

	protected override void Enter( int event_code, object sender, params object[] event_parameters )
	{
		base.Enter(event_code, sender, event_parameters);
		
		// Paired with Exit, which turns hit animations back on after base.Exit.
		pEnemy.SetIsHitAnimationEnabled(false);
	}

	protected override void Exit( int event_code, object sender, params object[] event_parameters )
	{
		base.Exit(event_code, sender, event_parameters);

		pEnemy.SetIsHitAnimationEnabled(true);
	}

	protected override void BeforeFirstUpdate( int event_code, object sender, params object[] event_parameters )
	{
		// Starts the shoot animation on layer 0 at normalized time 0 before the base first-update
		// logic runs.
		pEnemy.pAnimator.Play(Priterix.Enemy.EnemyAnimationStates.DarkShaman.sAttackShoot, 0, 0);

		base.BeforeFirstUpdate(event_code, sender, event_parameters);
	}

	#endregion

}
