/// <summary>
/// Charger attack wind-up: base attack-start behavior with hits disabled and no per-Update facing
/// change.
/// </summary>
public class ChargerAttackStartState : EnemyAttackStartState
{
    #region work.

    protected override bool pDisableHit
    {
        get { return true; }
    }

    protected override bool pSetFaceDirectionInUpdate
    {
        get { return false; }
    }

    #endregion
}
