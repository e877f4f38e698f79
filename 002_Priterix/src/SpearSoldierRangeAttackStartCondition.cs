/*
 * Gates the spear soldier's range attack: it passes only while the cached enemy is on screen and
 * ignores the event arguments. Initialize must run before any check.
 */
using UnityEngine;
using Priterix.Enemy;
using ZenraRen;

public class SpearSoldierRangeAttackStartCondition : ICondition {

	private EnemyBase m_enemy;

	public void Initialize(Transform game_object_transform, State source_state, State target_state)
	{
		m_enemy = game_object_transform.GetComponent<EnemyBase>();
	}

	public bool CheckCondition(int event_code, object sender, params object[] event_parameters)
	{
		return m_enemy.IsInScreen();
	}
}
