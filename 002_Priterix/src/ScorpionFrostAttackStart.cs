/*
 * Start state for the frost attack. It keeps the base start behaviour but disables hits and turns
 * off facing updates in Update.
 */
using UnityEngine;
using ZenraRen;

public class ScorpionFrostAttackStart : EnemyAttackStartState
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
