/*
 * Wind-up before the king's jump: plays sJumpStart, returns false for pDisableHit and turns on
 * facing updates in Update.
 */
using Priterix.Enemy;

public class GoblinKingJumpStartState : EnemyAttackStartState
{
    protected override int pAnimation { get { return EnemyAnimationStates.sJumpStart; } }
    protected override bool pDisableHit { get { return false; } }
    protected override bool pSetFaceDirectionInUpdate { get { return true; } }
}
