/*
 * Measures how a whole run and each floor went. When a scope starts, it snapshots the profile
 * stats, player XP, level and game time. When the scope ends, it subtracts that baseline from the
 * live values. Level and Run scopes keep separate baselines in the same scope-keyed dictionaries,
 * so a floor starting mid-run does not disturb the run's baseline. Each finish reads the baseline
 * written by its matching start, so LevelStarted/LevelFinished and RunStarted/RunFinished must be
 * called in pairs. Finishing sends the differences to analytics, and RunFinished also returns a
 * summary through its out parameters.
 */
using System.Collections.Generic;
using Valrarel.Data;
using Valrarel.Utilities;
using Priterix.Enemy;
using Priterix.Player;
using Priterix.Effect;
using Priterix.Stat;
using Priterix.GameManager;
using Priterix.Utilities;

namespace Priterix.King
{
	[System.Serializable]
	public class GameRunStats
	{
		#region raw_data
		/// <summary>
		/// Game time at which each scope started; the finish subtracts it to get the duration.
		/// </summary>
		private Dictionary<StatMeasureScopeEnum, float> start_time_;
		
		private Dictionary<StatMeasureScopeEnum, float> starting_player_xp_;
		private Dictionary<StatMeasureScopeEnum, int> starting_player_level_;
		
		/// <summary>
		/// Profile stats captured at each scope's start; ScopeFinished subtracts these counters
		/// from the live ones.
		/// </summary>
		private Dictionary<StatMeasureScopeEnum, GameStats> starting_stats_;
		#endregion
		
		#region run_data
		/// <summary>
		/// Counts floors finished since RunStarted; LevelFinished increments it and RunFinished
		/// reports it.
		/// </summary>
		private int passed_floors_;
		/// <summary>
		/// Name of the most recently started floor, reported by RunFinished as where the run ended.
		/// </summary>
		private string last_started_floor_name_;
		#endregion
		

		//================================================================= public

		public GameRunStats()
		{
			start_time_ = new Dictionary<StatMeasureScopeEnum, float>();
			
			starting_player_xp_ = new Dictionary<StatMeasureScopeEnum, float>();
			starting_player_level_ = new Dictionary<StatMeasureScopeEnum, int>();
			
			starting_stats_ = new Dictionary<StatMeasureScopeEnum, GameStats>();
		}
		
		//================================================================= private
		
		private float GetCurrentPlayerXP(PlayerCharacterEnum avatar)
		{
			return StatStaticDataContainer.sSingleton.GetPlayerStat(avatar, StatEnum.XP).GetValue();			
		}
		
		private int GetCurrentPlayerLevel(PlayerCharacterEnum avatar)
		{
			return (int)StatStaticDataContainer.sSingleton.GetPlayerStat(avatar, StatEnum.Level).GetValue();			
		}
		
		private float GetCurrentTime()
		{
			// Uses the game clock, not real time, so scope durations follow that clock.
			return Time.pGame.pTime;
		}
		
		private void MakeBackup(StatMeasureScopeEnum scope)
		{
			start_time_.SafeSetItem(scope, GetCurrentTime());
			
			// Keeps the result of MementoClone of the live profile stats as this scope's baseline
			// for later subtraction.
			GameStats starting_stat = DataMementoBase.MementoClone(ProfileDataComponent.sSingleton.pStats, true, null, true) as GameStats;
			starting_stats_.SafeSetItem(scope, starting_stat);
			
			PlayerCharacterEnum avatar = GameManagerComponent.sSingleton.GetActivePlayerEnum();
			
			float player_xp = GetCurrentPlayerXP(avatar);
			starting_player_xp_.SafeSetItem(scope, player_xp);
			
			int player_level = GetCurrentPlayerLevel(avatar);
			starting_player_level_.SafeSetItem(scope, player_level);
		}
		
		/// <summary>
		/// Produces all differences for one scope by comparing live values against the baseline
		/// MakeBackup stored for that scope. The starting_* outputs return baseline values
		/// unchanged rather than differences. A missing start time or XP counts as 0, so without a
		/// backup the duration is the whole game-clock time.
		/// </summary>
		private void ScopeFinished(StatMeasureScopeEnum scope,
			out float duration, 
			out float starting_xp, out float total_xp_gain,
			out int starting_level, out int total_level_gain, 
			out Dictionary<EnemyCharacterEnum, int> each_enemy_killed, out int total_killed_enemy,
			out Dictionary<AbilityEnum, int> each_ability_use,
			out float total_heal,
			out Dictionary<DamageOwnerCategoryEnum, float> received_damages,
			out float total_received_damage,
			out int starting_total_death,
			out float starting_total_run_time,
			out float starting_total_session_time
		            )
		{
			PlayerCharacterEnum avatar = GameManagerComponent.sSingleton.GetActivePlayerEnum();
			
			// This baseline is dereferenced below, so MakeBackup must have run for this scope
			// first.
			GameStats starting_stat = starting_stats_.SafeGetItem(scope, null);			
			GameStats stats = ProfileDataComponent.sSingleton.pStats;
			
			// Example: a scope backed up at game time 120.0 and finished at 185.5 gives a duration
			// of 65.5.
			duration = GetCurrentTime() - start_time_.SafeGetItem(scope, 0f);
			
			starting_xp = starting_player_xp_.SafeGetItem(scope, 0f);
			total_xp_gain = GetCurrentPlayerXP(avatar) - starting_xp;
			
			starting_level = starting_player_level_.SafeGetItem(scope, 0);
			// Example: started at level 3 and now level 5 gives a level gain of 2.
			total_level_gain = GetCurrentPlayerLevel(avatar) - starting_level;
			
			each_enemy_killed = new Dictionary<EnemyCharacterEnum,int>();
			total_killed_enemy = 0;
			// Only enemies present in the live stats are visited. An enemy missing from the
			// baseline counts as 0 there, so all its current kills count as gained.
			foreach(EnemyCharacterEnum enemy in stats.pEachEnemyKilled.Keys)
			{
				int current_killed = stats.pEachEnemyKilled.GetKilledEnemy(enemy);
				int stating_killed = starting_stat.pEachEnemyKilled.GetKilledEnemy(enemy);
				int killed = current_killed - stating_killed;
				each_enemy_killed.SafeSetItem(enemy, killed);
				
				// The total is the sum of the per-enemy differences; for example, 4 goblins and 2
				// bats gained gives 6.
				total_killed_enemy += killed;
			}
			
			each_ability_use = new Dictionary<AbilityEnum,int>();
			Dictionary<AbilityEnum, int> avatar_ability_use = stats.pEachAvatarAbilityUse.GetAvatarAbilityUse(avatar);
			// Ability deltas cover only the active avatar and the abilities in its live usage
			// table. No total is summed for abilities.
			foreach(AbilityEnum ability in avatar_ability_use.Keys)
			{
				int current_usage = stats.pEachAvatarAbilityUse.GetAvatarAbilityUse(avatar, ability);
				int stating_usage = starting_stat.pEachAvatarAbilityUse.GetAvatarAbilityUse(avatar, ability);
				int usage = current_usage - stating_usage;
				each_ability_use.SafeSetItem(ability, usage);
			}
						
			// Healing is the difference of the avatar's cumulative heal totals, each defaulting to
			// 0 when the avatar has no entry.
			total_heal = (stats.pEachAvatarHealed.GetAvatarHealValue(avatar) - starting_stat.pEachAvatarHealed.GetAvatarHealValue(avatar));
			
			received_damages = new Dictionary<DamageOwnerCategoryEnum,float>();
			total_received_damage = 0f;
			Dictionary<DamageOwnerCategoryEnum, float> avatar_received_damage = stats.pEachAvatarReceivedDamages.GetAvatarReceivedDamage(avatar);
			foreach(DamageOwnerCategoryEnum owner in avatar_received_damage.Keys)
			{
				float current_damage = stats.pEachAvatarReceivedDamages.GetAvatarReceivedDamageValue(avatar, owner);
				float started_damage = starting_stat.pEachAvatarReceivedDamages.GetAvatarReceivedDamageValue(avatar, owner);
				float damage = current_damage - started_damage;
				
				received_damages.SafeSetItem(owner, damage);
				
				total_received_damage += damage;
			}
			
			// The death count and the time totals are reported as baseline values, describing the
			// player's state when the scope began.
			starting_total_death = starting_stat.pEachAvatarDeathCount.GetAvatarDeathCount(avatar);
			
			starting_total_run_time = starting_stat.pEachAvatarRunTime.GetAvatarRunTime(avatar);
			starting_total_session_time = starting_stat.pTotalSessionTime;
		}
		
		public void LevelStarted()
		{			
			// The Level scope's baseline is refreshed on every floor start, while the Run baseline
			// stays untouched.
			MakeBackup(StatMeasureScopeEnum.Level);
			
			last_started_floor_name_ = GameManagerComponent.sSingleton.pActiveFloorData.pName;
		}
		
		public void LevelFinished()
		{						
			PlayerCharacterEnum avatar = GameManagerComponent.sSingleton.GetActivePlayerEnum();	
			// The floor name is read again at finish time. The analytics calls assume the active
			// floor is still the one that LevelStarted recorded.
			string floor_name = GameManagerComponent.sSingleton.pActiveFloorData.pName;
			string analytics_avatar = avatar.GetAnalyticsName();
				
			float duration;
			float starting_xp, total_xp_gain, total_heal, total_received_damage;
			int starting_level, total_level_gain, total_killed_enemy, starting_total_death;	
			Dictionary<AbilityEnum, int> each_ability_use;
			Dictionary<DamageOwnerCategoryEnum, float> received_damages;
			Dictionary<EnemyCharacterEnum, int> each_enemy_killed;			
			float starting_total_run_time, starting_total_session_time;
			
			ScopeFinished(StatMeasureScopeEnum.Level,
				out duration,
				out starting_xp, out total_xp_gain,
				out starting_level, out total_level_gain,
				out each_enemy_killed, out total_killed_enemy,
				out each_ability_use,
				out total_heal,
				out received_damages, out total_received_damage,
				out starting_total_death,
				out starting_total_run_time, out starting_total_session_time);
			
			AnalyticsUtility.FloorFinished_Overall(analytics_avatar, floor_name,
			                                 duration, starting_xp, starting_level, total_xp_gain, total_level_gain,
			                                 total_killed_enemy, total_heal, total_received_damage);
			
			AnalyticsUtility.FloorFinished_StartingState(analytics_avatar, floor_name, duration,
			                                 starting_xp, starting_level, starting_total_run_time, starting_total_session_time, starting_total_death);
			
			AnalyticsUtility.FloorFinished_Ability(analytics_avatar, floor_name, duration, each_ability_use);

			AnalyticsUtility.FloorFinished_ReceivedDamages(analytics_avatar, floor_name, duration, total_received_damage, received_damages);
			
			AnalyticsUtility.FloorFinished_KilledEnemy(analytics_avatar, floor_name, duration, total_killed_enemy, each_enemy_killed);
			
			// The counter is incremented only after all reporting, so this floor's analytics do
			// not include itself in the count.
			++passed_floors_;
		}
		
		public void RunStarted()
		{	
			MakeBackup(StatMeasureScopeEnum.Run);
			
			// The floor count is reset here, so floors finished before this call are not counted
			// in the new run.
			passed_floors_ = 0;
		}
		
		public void RunFinished(GameRunFinishReasonEnum reason, 
				out float duration, 
				out float total_xp_gain, 
		                out float total_heal, 
				out int total_killed_enemy,
		                out int passed_floors)
		{
			PlayerCharacterEnum avatar = GameManagerComponent.sSingleton.GetActivePlayerEnum();			
			
			string analytics_name = reason.GetAnalyticsName();
			string analytics_avatar = avatar.GetAnalyticsName();
			
			int starting_level, total_level_gain;
			float total_received_damage;
			float starting_xp, starting_total_run_time, starting_total_session_time;
			int starting_total_death;
			Dictionary<AbilityEnum, int> each_ability_use;
			Dictionary<DamageOwnerCategoryEnum, float> received_damages;
			Dictionary<EnemyCharacterEnum, int> each_enemy_killed;
			
			ScopeFinished(StatMeasureScopeEnum.Run,
				out duration,
				out starting_xp, out total_xp_gain,
				out starting_level, out total_level_gain,
				out each_enemy_killed, out total_killed_enemy,
				out each_ability_use,
				out total_heal,
				out received_damages, out total_received_damage,
				out starting_total_death,
				out starting_total_run_time, out starting_total_session_time);
			
			AnalyticsUtility.RunFinished_Overall(analytics_avatar, analytics_name,
			                                     duration, starting_xp, starting_level, total_xp_gain, total_level_gain,
			                                     total_killed_enemy, total_heal, total_received_damage);
			
			
			// The result event carries the floor count and the last started floor, which exist
			// only at run level.
			AnalyticsUtility.RunFinished_Result(analytics_avatar, analytics_name,
				duration, passed_floors_, last_started_floor_name_);
			
			AnalyticsUtility.RunFinished_StartingState(analytics_avatar, analytics_name, duration,
			                                 starting_xp, starting_level, starting_total_run_time, starting_total_session_time, starting_total_death);
			
			AnalyticsUtility.RunFinished_Ability(analytics_avatar, analytics_name, duration, each_ability_use);
			
			AnalyticsUtility.RunFinished_ReceivedDamages(analytics_avatar, analytics_name, duration, total_received_damage, received_damages);
			
			AnalyticsUtility.RunFinished_KilledEnemy(analytics_avatar, analytics_name, duration, total_killed_enemy, each_enemy_killed);
			
			// The floor count is copied out last; the other out values were filled by
			// ScopeFinished above.
			passed_floors = passed_floors_;		
		}
	}
	
}
