/*
 * Start state for the normal attack. It plays the Scorpion normal attack start animation, disables
 * hits and turns off facing updates in Update.
 */
using UnityEngine;
using ZenraRen;

public class ScorpionNormalAttackStartState : EnemyAttackStartState
{
	protected override int pAnimation
	{
		get { return Priterix.Enemy.EnemyAnimationStates.Scorpion.sNormalAttackStart; }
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
