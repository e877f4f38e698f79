/*
 * Ice creature attack start: it returns true for both pDisableHit and pSetFaceDirectionInUpdate,
 * and inherits everything else.
 */
using UnityEngine;

public class IceAbsorberAttackStartState : EnemyAttackStartState
{
    protected override bool pDisableHit
    {
        get
        {
            return true;
        }
    }

    protected override bool pSetFaceDirectionInUpdate
    {
        get
        {
            return true;
        }
    }

}
