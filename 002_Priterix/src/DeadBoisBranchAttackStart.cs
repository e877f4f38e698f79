/*
 * Starts the branch attack: plays its start animation, leaves the boss hittable and does not turn
 * it to face anything each frame.
 */
using Priterix.Enemy;

public class DeadBoisBranchAttackStart : EnemyAttackStartState
{
	public DeadBoisBranchAttackStart()
	{ }

	protected override int pAnimation
	{
		get
		{
			return EnemyAnimationStates.DeadBois.sBranchAttackStart;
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
