using ZenraRen;

/// <summary>
/// Attack start variant that returns false for both the hit-disable flag and the
/// face-direction-in-Update flag.
/// </summary>
public class VomiterGoblinAttackStartState : EnemyAttackStartState
{
    override protected bool pDisableHit { get { return false; } }
    override protected bool pSetFaceDirectionInUpdate { get { return false; } }
}
