/*
 * Kamikaze attack start that keeps hits enabled and updates facing during update, as set by the
 * two base flags it overrides.
 */
using UnityEngine;
using ZenraRen;

public class KamikazeAttackStartState : EnemyAttackStartState
{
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
}
