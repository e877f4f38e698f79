/*
 * Attack wind-up for the maggot, overriding both of the base's flags to false.
 */
using UnityEngine;
using ZenraRen;

public class PoisonMaggotAttackStartState : EnemyAttackStartState
{

    protected override bool pDisableHit { get { return false; } }
    protected override bool pSetFaceDirectionInUpdate { get { return false; } }
}
