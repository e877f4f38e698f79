/*
 * Targeted jelly hop built on EnemyJumpState. The base state receives the Jelly's jump settings
 * and a landing point that lies jumpDistance along the direction to the selected target.
 */
using UnityEngine;
using ZenraRen;
using Valrarel.Data;
using Valrarel.Handle;
using Priterix;
using Priterix.Effect;
using Priterix.Enemy;
using Priterix.Weapon;

public class JellyJumpState : EnemyJumpState
{
	private Vector2 m_targetPosition;

	protected override JumpData jumpData
	{
		get
		{
			// The cast assumes the owner is a Jelly; any other enemy makes this getter throw.
			return (enemy as Jelly).jumpData;
		}
	}

	protected override Vector2 targetPosition
	{
		get
		{
			return m_targetPosition;
		}
	}

	protected override void Enter (int event_code, object sender, params object[] event_parameters)
	{
		base.Enter(event_code, sender, event_parameters);
		
		// The landing point is fixed at entry, so target movement during the hop does not change
		// it. For example, with jumpDistance 3 and a target vector of (4,0), the jelly at (1,1)
		// lands at (4,1).
		Vector2 normalized_target_direction = enemy.pEnemySenseComponent.GetSelectedTargetVector().normalized;
		Vector2 jump_vector = (enemy as Jelly).jumpDistance * normalized_target_direction;
		m_targetPosition = (Vector2)enemy.pTransform.position + jump_vector;
	}

    protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
    {
		base.BeforeFirstUpdate(event_code, sender, event_parameters);
        enemy.pAnimator.Play(EnemyAnimationStates.sJump, 0, 0.0f);
    }
}
