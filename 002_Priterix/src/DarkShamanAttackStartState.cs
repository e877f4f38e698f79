/*
 * Attack start state whose overrides leave pDisableHit false and turn pSetFaceDirectionInUpdate
 * on.
 */
using UnityEngine;
using Priterix.Enemy;

public class DarkShamanAttackStartState : EnemyAttackStartState
{

	#region property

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
			return true;
		}
	}

	#endregion

}
