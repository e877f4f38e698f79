/*
 * Plays the stun-range animation on top of the inherited shoot state. The stun range weapon is the
 * one it fires.
 */
using UnityEngine;
using Priterix;
using Priterix.Effect;
using Priterix.Enemy;

class NoharStunRangeAttackState : EnemyAttackShootState
{
    protected override RangeWeaponComponent pRangeWeapon
    {
        get { return (pEnemy as Nohar).pStunRangeWeapon; }
    }

    protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
    {
        base.BeforeFirstUpdate(event_code, sender, event_parameters);

        pEnemy.pAnimator.Play(EnemyAnimationStates.Nohar.sStunRange, 0, 0f);
    }
}
