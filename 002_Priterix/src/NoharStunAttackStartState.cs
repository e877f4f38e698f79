/*
 * Wind-up for the stun shockwave. It plays its start animation with hits disabled and the facing
 * fixed.
 */
using Priterix.Enemy;

class NoharStunAttackStartState : EnemyAttackStartState
{
    protected override bool pDisableHit
    {
        get  { return true;  }
    }

    protected override bool pSetFaceDirectionInUpdate
    {
        get { return false; }
    }

    protected override int pAnimation { get { return EnemyAnimationStates.Nohar.sStunStart; } }
}
