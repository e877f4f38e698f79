/*
 * Start phase of the first slide attack. It gives the shared attack-start base its own animation,
 * keeps pDisableHit false and leaves facing alone during updates.
 */
using UnityEngine;
using Priterix.Enemy;
using Priterix.Boss.DeadBois;

public class DeadBoisSlideAttack01Start : EnemyAttackStartState 
{
    public DeadBoisSlideAttack01Start() {}
    protected override int pAnimation
    {
        get
        {
            return EnemyAnimationStates.DeadBois.sSlideAttack01Start;
        }
    }

    protected override bool pDisableHit
    {
        get
        {
            return false;
        }
    }

    protected override bool pSetFaceDirectionInUpdate
    {
        get
        {
            return false;
        }
    }
}
