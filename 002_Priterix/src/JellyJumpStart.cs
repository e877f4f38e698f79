/*
 * Wind-up before a targeted jelly hop. On its first update it restarts the jump-start animation
 * and turns the jelly to face its selected target. It holds no timing of its own.
 */
using UnityEngine;
using ZenraRen;
using Valrarel.Data;
using Valrarel.Handle;
using Priterix.Effect;
using Priterix.Enemy;
using Priterix.Weapon;


public class JellyJumpStart : State
{
	private Priterix.Enemy.Jelly enemy_;

	public override void InitializeState ()
	{
		base.InitializeState();

		enemy_ = pGameObjectTransform.GetComponent<Priterix.Enemy.Jelly>();
	}

	protected override void Enter (int event_code, object sender, params object[] event_parameters)
	{

	}

	protected override void Exit (int event_code, object sender, params object[] event_parameters)
	{
	}

	protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
	{
		enemy_.pAnimator.Play(EnemyAnimationStates.sJumpStart, 0, 0.0f);

		// Unity returns a zero vector when normalizing a vector too short to normalize, so a
		// target right on top of the jelly passes a zero facing direction.
		Vector2 normalized_target_direction = enemy_.pEnemySenseComponent.GetSelectedTargetVector().normalized;
		enemy_.pFaceDirectionComponent.SetDirection(normalized_target_direction);
	}

	protected override void Update ()
	{

	}

	protected override void LateUpdate ()
	{
		
	}
	
	public override void CheckNotification(object sender, params object[] notification_parameters)
	{
		
	}
}
