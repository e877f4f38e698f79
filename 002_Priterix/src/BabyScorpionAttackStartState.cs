/*
 * Attack wind-up for the small scorpion on the shared enemy attack start. It keeps hits enabled
 * and does not re-aim during updates, so the facing held at the first update stays fixed for the
 * whole wind-up.
 */
using UnityEngine;
using Valrarel;
using ZenraRen;
using Priterix.Weapon;

// 공격 시작 상태
public class BabyScorpionAttackStartState : EnemyAttackStartState
{
	private Vector2 direction_;             // 공격 시 방향
	private float time_;

	protected override void Enter(int event_code, object sender, params object[] event_parameters)
	{
		base.Enter(event_code, sender, event_parameters);
		time_ = 0f;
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

	protected override void BeforeFirstUpdate(int event_code, object sender, object[] event_parameters)
	{
		base.BeforeFirstUpdate(event_code, sender, event_parameters);
		direction_ = pEnemy.pFaceDirectionComponent.pDirectionVector;
	}

	protected override void Update()
	{
		base.Update();
	}
}
