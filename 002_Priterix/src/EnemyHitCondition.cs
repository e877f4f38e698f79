/*
 * Transition check for entering the hit state. It passes only when hit animations are enabled and
 * the damage's cancel power is strictly greater than the enemy's HitCancelResist stat. For
 * example, power 4 against resist 3 passes, while 3 against 3 does not. The direct cast throws if
 * the first parameter is another type.
 */
using UnityEngine;
using Valrarel;
using ZenraRen;
using Valrarel.Data;
using Priterix.Effect;
using Priterix.Enemy;
using Priterix.Stat;

public class EnemyHitCondition : ICondition
{
	// Variables
	
	private EnemyBase  m_enemy;
	
	private IStat  m_hit_cancel_resist_stat;
	
	
	public void  Initialize(Transform game_object_transform, State source_state, State target_state)
	{
		m_enemy = game_object_transform.GetComponent<EnemyBase>();
		m_hit_cancel_resist_stat = m_enemy.pStatsComponent.FindStat(StatEnum.HitCancelResist);
	}
	
	public bool  CheckCondition(int event_code, System.Object sender, params System.Object[] event_parameters)
	{
		// Check if hit is enabled
		
		if (m_enemy.GetIsHitAnimationEnabled() == false)
			return false;
		
		// Get effect
		
		DamageEffect  effect =  (DamageEffect)event_parameters[0];
		
		// Check the cancel power
		
		if (effect.GetAttackCancelPower() > m_hit_cancel_resist_stat.GetValue())
			return true;
		
		return false;
	}
}
