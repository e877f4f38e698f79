/// <summary>
/// Start phase of the Nohar area attack. It reports pDisableHit true and pSetFaceDirectionInUpdate
/// false to the shared attack-start base, without overriding pAnimation.
/// </summary>
internal class NoharAOEAttackStartState : EnemyAttackStartState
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
            return false;
        }
    }
}
