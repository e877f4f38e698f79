/*
 * Random jelly hop built on EnemyJumpState. It picks a fresh direction on each entry and lands a
 * fixed 2 units away, then faces that direction on its first update.
 */
using UnityEngine;
using ZenraRen;
using Valrarel.Data;
using Valrarel.Handle;
using Priterix;
using Priterix.Effect;
using Priterix.Enemy;
using Priterix.Weapon;


public class JellyRandomJumpState : EnemyJumpState
{
	private Vector2 direction;
	private Vector2 m_targetPosition;

	protected override JumpData jumpData
	{
		get
		{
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
		
		// Both components are drawn from -1 to 1 and then normalized, so directions are unit
		// length. A draw too short to normalize leaves a zero direction, and the hop then targets
		// the current position.
		direction.Set(UnityEngine.Random.Range(-1.0f, 1.0f), UnityEngine.Random.Range(-1.0f, 1.0f));
		direction.Normalize();

		// The hop length is always 2 units and ignores the Jelly's jumpDistance. For example, a
		// direction of (0.6,0.8) from (0,0) gives a landing point of (1.2,1.6).
		Vector2 jump_vector = 2.0f * direction;
		m_targetPosition = (Vector2)enemy.pTransform.position + jump_vector;
	}

    protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
    {
		base.BeforeFirstUpdate(event_code, sender, event_parameters);
        // Facing is set here rather than in Enter, using the direction already chosen there.
        enemy.pFaceDirectionComponent.SetDirection(direction);
        enemy.pAnimator.Play(EnemyAnimationStates.sJump, 0, 0.0f);
    }
}
