/*
 * Bat attack wind-up on the shared start state, keeping hits enabled and re-aiming at the target
 * every update.
 */
using UnityEngine;
using Valrarel;
using ZenraRen;
using Priterix.Weapon;

// 공격 시작 상태
public class BatAttackStartState : EnemyAttackStartState
{
	protected override bool pDisableHit
	{
		get { return false; }
	}

	protected override bool pSetFaceDirectionInUpdate
	{
		get { return true; }
	}
}
