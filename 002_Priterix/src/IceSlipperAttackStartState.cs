/*
 * Ice slipper attack wind-up on the shared start state: it keeps hits enabled and re-aims at the
 * target every update, so the attack that follows slides toward where the target is when the
 * wind-up animation ends (event 11).
 */
using ZenraRen;

public class IceSlipperAttackStartState : EnemyAttackStartState
{
	#region work.

	protected override bool pDisableHit
	{
		get { return false; }
	}

	protected override bool pSetFaceDirectionInUpdate
	{
		get { return true; }
	}

	#endregion
}
