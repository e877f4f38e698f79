/*
 * Attack-start state for the web thrower: the base start behaviour with pDisableHit on and
 * pSetFaceDirectionInUpdate off.
 */
using UnityEngine;

using ZenraRen;
using Priterix;
using Priterix.Enemy;

public class WebThrowerSpiderThrowAttackStartState : EnemyAttackStartState {
    public WebThrowerSpiderThrowAttackStartState()
        : base() {
    }

    protected override bool pDisableHit { get { return true; } }
    protected override bool pSetFaceDirectionInUpdate { get { return false; } }
}
