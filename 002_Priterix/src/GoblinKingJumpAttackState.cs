/*
 * Leaping strike of the goblin king. On entry it resets the king's next attack number to 1, runs
 * the base melee attack with sJumpAttack, and places a jump attack effect instance at the king's
 * position.
 */
using Priterix;
using ZenraRen;
using UnityEngine;
using Priterix.Effect;
using Priterix.Enemy;
using Priterix.Utilities;
using Priterix.Weapon;

public class GoblinKingJumpAttackState : EnemyAttackMeleeState { 
    [ZenraRen.ExposeField] private Valrarel.Handle.PrefabHandle Jump_Attack_VFX_;
    [ZenraRen.ExposeField] private Valrarel.Handle.PrefabHandle Jump_Attack_Ground_VFX_;

    protected override int pAnimation { get { return Priterix.Enemy.EnemyAnimationStates.GoblinKing.sJumpAttack; } }

    protected override void Enter(int event_code, object sender, params object[] event_parameters)
    {
        (pEnemy as Priterix.MiniBoss.GoblinKing).SetNextAttackNumber(1);
        base.Enter(event_code, sender, event_parameters);
        var go = Jump_Attack_VFX_.AcquireInstance(false);
        go.transform.position = pEnemy.transform.position;
    }
}
