/*
 * Chooses the shaman's next action while it senses the player. On entry it pushes a grab event for
 * a nearby corpse of the shaman's corpse type; on each update it pushes attack and move events on
 * timers measured by Time.pEnemy.pTime.
 */
using Valrarel;
using Valrarel.Constant;
using Valrarel.Handle;
using Valrarel.Utilities;
using UnityEngine;
using System.Collections.Generic;
using Priterix.GameManager;

public class DarkShamanDecisionMakingState : ZenraRen.State
{
	#region variables

	protected Priterix.Enemy.DarkShaman enemy;
	private float lastAttackTime;
	private float lastMoveTime;

	#endregion

	public override void InitializeState() 
	{
		base.InitializeState();

		enemy = pGameObjectTransform.GetComponent<Priterix.Enemy.DarkShaman>();
		// Set only in InitializeState, not on Enter, so the timers carry across re-entries. With
		// lastMoveTime at -3 and a 4-second interval, the first move event fires once the clock
		// passes 1.0.
		lastAttackTime = -1.0f;
		lastMoveTime = -3.0f;
	}

	public override void CheckNotification(object sender, params object[] notification_parameters) {}

	protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
	{
		enemy.pAnimator.Play(Priterix.Enemy.EnemyAnimationStates.sStand, 0, 0);
	}

	protected override void Enter( int event_code, object sender, params object[] event_parameters )
	{
		// Only the first matching corpse in list order is pushed, and Enter returns right after
		// pushing it.
		List<EnemyCorpseData> corpseList = GameManagerComponent.sSingleton.GetEnemyCorpsesAroundPoint(enemy.transform.position, 10);

		for (int i = 0; i < corpseList.Count; ++i)
		{
			if (corpseList[i].pEnemyCharacterEnum == enemy.pCorpseEnemyEnum)
			{
				// 시체가 있는 경우 일단 시체 처리
				PushEvent((int)HFSMEventState.NEW_ENEMY_CORPSE_GRAB, null, corpseList[i]);
				return;
			}
		}
	}

	protected override void Exit(int event_code, object sender, params object[] event_parameters) {}
	protected override void LateUpdate() {}

	protected override void Update() 
	{
		// Both checks run on every update, so one frame can push CHILD_ATTACK and then
		// CHILD_MOVE_AROUND_PLAYER. The comparisons are strict, so a gap exactly equal to the
		// delay does not fire.
		if (Time.pEnemy.pTime - lastAttackTime > enemy.pttackDelayTime)
		{
			lastAttackTime = Time.pEnemy.pTime;
			PushEvent((int)HFSMEventState.CHILD_ATTACK, null);
		}

		if (Time.pEnemy.pTime - lastMoveTime > 4.0f)
		{
			lastMoveTime = Time.pEnemy.pTime;
			PushEvent((int)HFSMEventState.CHILD_MOVE_AROUND_PLAYER, null);
		}
	}

	#region methods

	#endregion // methods
}
