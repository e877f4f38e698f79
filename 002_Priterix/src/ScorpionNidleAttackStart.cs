/*
 * Start state for the nidle attack. It plays the Scorpion nidle start animation, disables hits and
 * turns off facing updates in Update. Everything else comes from EnemyAttackStartState.
 */
using UnityEngine;
using ZenraRen;

public class ScorpionNidleAttackStart : EnemyAttackStartState
{
	protected override int pAnimation
	{
		get { return Priterix.Enemy.EnemyAnimationStates.Scorpion.sNidleAttackStart; }
	}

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
