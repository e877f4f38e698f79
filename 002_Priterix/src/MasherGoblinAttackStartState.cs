using Priterix.Enemy;

using Priterix.Utilities;

public class MasherGoblinAttackStartState : EnemyAttackStartState
{
	protected override bool pDisableHit{ get { return false; } }

	protected override bool pSetFaceDirectionInUpdate{ get { return false; } }
}
