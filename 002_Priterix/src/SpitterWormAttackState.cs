/*
 * Worm's shooting phase: points the shared shoot logic at the worm's range weapon. Before the base
 * first update, it restarts the attack clip on layer 0 from normalized time 0.
 */
using Valrarel.Utilities;
using ZenraRen;
using UnityEngine;
using UnityEngine.Events;
using Priterix.Enemy;
using Priterix.Stat;
using Priterix.Effect;
using Priterix.Weapon;
using Priterix;

public class SpitterWormAttackState : EnemyAttackShootState
{
	protected override RangeWeaponComponent pRangeWeapon {
		get {
			return (this.pEnemy as SpitterWorm).pAttackRangeWeapon;
		}
	}

	protected override void BeforeFirstUpdate (int event_code, object sender, params object[] event_parameters)
	{
		pEnemy.pAnimator.Play (EnemyAnimationStates.sAttack,0,0);
		base.BeforeFirstUpdate (event_code, sender, event_parameters);
	}
}
