/*
 * Nidle shot state built on EnemyAttackShootState. It starts the Scorpion nidle attack animation
 * and then runs the base setup.
 */
using UnityEngine;
using ZenraRen;

public class ScorpionNidleAttackState : EnemyAttackShootState
{
	protected override Priterix.RangeWeaponComponent pRangeWeapon
	{
		// No range weapon component is supplied to the base state.
		get { return null; }
	}

	protected override void BeforeFirstUpdate(int event_code,
	                                          object sender,
	                                          params object[] event_parameters)
	{
		pEnemy.pAnimator.Play(
			Priterix.Enemy.EnemyAnimationStates.Scorpion.sNidleAttack, 0, 0.0f);

		// The base setup runs after the animation has started.
		base.BeforeFirstUpdate(event_code, sender, event_parameters);
	}
}
