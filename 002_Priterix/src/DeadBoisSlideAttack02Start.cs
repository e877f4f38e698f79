/*
 * Start phase of the second slide attack. It gives the shared attack-start base its own animation,
 * keeps pDisableHit false and leaves facing alone during updates.
 */
using UnityEngine;
using Priterix.Enemy;
using Priterix.Boss.DeadBois;

public class DeadBoisSlideAttack02Start : EnemyAttackStartState 
{
    public DeadBoisSlideAttack02Start() {}
    protected override int pAnimation
    {
        get
        {
            return EnemyAnimationStates.DeadBois.sSlideAttack02Start;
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
