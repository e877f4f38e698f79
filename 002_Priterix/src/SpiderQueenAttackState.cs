/*
 * Queen spider's shooting phase: sends the shared shoot logic to the queen's range weapon and
 * keeps the hit animation off from Enter until Exit.
 */
using Valrarel;
using Valrarel.Utilities;
using ZenraRen;
using UnityEngine;
using UnityEngine.Events;
using Priterix.Enemy;
using Priterix.Stat;
using Priterix.Effect;
using Priterix.Weapon;
using Priterix;

public class SpiderQueenAttackState : EnemyAttackShootState
{
	protected override RangeWeaponComponent pRangeWeapon {
		get {
			return (this.pEnemy as QueenSpider).pAttackRangeWeapon;
		}
	}

	protected override void Enter (int event_code, object sender, params object[] event_parameters)
	{
		base.Enter (event_code, sender, event_parameters);

		pEnemy.SetIsHitAnimationEnabled (false);
	}

	protected override void Exit (int event_code, object sender, params object[] event_parameters)
	{
		base.Exit (event_code, sender, event_parameters);
		pEnemy.SetIsHitAnimationEnabled (true);
	}

	protected override void BeforeFirstUpdate (int event_code, object sender, params object[] event_parameters)
	{
		// Layer 0 at normalized time 0 restarts the attack clip from its first frame, even if it
		// is already playing, before the base first update.
		pEnemy.pAnimator.Play (EnemyAnimationStates.sAttack,0,0);
		base.BeforeFirstUpdate (event_code, sender, event_parameters);
	}
}
