/*
 * Accumulates lifetime player statistics in per-enemy and per-avatar dictionaries. It also tracks
 * run time and session time, both measured with real time since startup. Fields marked
 * [MementoField] hold the running totals. The last_added_* timestamps and the in-run flag mark the
 * start of the open interval that UpdateRunTime and UpdateSessionTime fold into those totals. The
 * memento callbacks reset the session baseline after a load and fold in pending session time
 * before a memento is made. Kill, ability and heal counters ignore events while cheating is on,
 * but damage and deaths are always counted.
 */
using System.Collections.Generic;
using Priterix.Enemy;
using Priterix.Player;
using Priterix.Effect;
using Priterix.Stat;
using Priterix.GameManager;
using Priterix.Utilities;
using Valrarel.Data;
using Valrarel.Utilities;

namespace Priterix.King
{
	[System.Serializable]
	public class GameStats : IDataMementoCallbackReciever
	{
		//=================================================================== enemies killed
		[MementoField]
		private Dictionary<EnemyCharacterEnum, int> each_enemy_killed_;
		
		
		//=================================================================== player ability use
		[MementoField]
		private Dictionary<PlayerCharacterEnum, Dictionary<AbilityEnum, int>> each_avatar_ability_use_;
		
		
		//=================================================================== player heal 
		[MementoField]
		private Dictionary<PlayerCharacterEnum, float> each_avatar_healed_;
		
		
		//=================================================================== player damage received
		[MementoField]
		private Dictionary<PlayerCharacterEnum, Dictionary<DamageOwnerCategoryEnum, float>> each_avatar_received_damages_;
		
		
		//=================================================================== player death count
		[MementoField]
		private Dictionary<PlayerCharacterEnum, int> each_avatar_death_count_;
		
		
		//=================================================================== player run time
		[MementoField]
		private Dictionary<PlayerCharacterEnum, float> each_avatar_run_time_;
		
		/// <summary>
		/// Real-time start of the run interval not yet added to each_avatar_run_time_. It moves
		/// forward each time UpdateRunTime adds that interval.
		/// </summary>
		private float last_added_run_time_;
		/// <summary>
		/// While this is false, UpdateRunTime adds nothing, so time outside runs never counts as
		/// run time.
		/// </summary>
		private bool is_in_run_;
		
		/// <summary>
		/// Real-time start of the session interval not yet added to total_session_time_.
		/// </summary>
		private float last_added_session_time_;
		
		[MementoField]
		private float total_session_time_;
		
		[MementoField]
		private Dictionary<PlayerCharacterEnum, float> each_avatar_last_levelup_runtime_;
		
		/// <summary>
		/// Incremented once per upgrade batch, so the first batch is reported with index 0.
		/// </summary>
		[MementoField]
		private int last_upgrade_index_;
		
		//================================================================= public
		
		public GameStats()
		{
			each_enemy_killed_ = new Dictionary<EnemyCharacterEnum,int>();			
			each_avatar_ability_use_ = new Dictionary<PlayerCharacterEnum,Dictionary<AbilityEnum,int>>();			
			each_avatar_healed_ = new Dictionary<PlayerCharacterEnum,float>();			
			each_avatar_received_damages_ = new Dictionary<PlayerCharacterEnum,Dictionary<DamageOwnerCategoryEnum,float>>();			
			each_avatar_death_count_ = new Dictionary<PlayerCharacterEnum,int>();		
			each_avatar_run_time_ = new Dictionary<PlayerCharacterEnum, float>();
			each_avatar_last_levelup_runtime_ = new Dictionary<PlayerCharacterEnum, float>();
			
			last_upgrade_index_ = -1;
		}
		
		public Dictionary<EnemyCharacterEnum, int> pEachEnemyKilled
		{
			get
			{
				return each_enemy_killed_;
			}
		}
			
		public Dictionary<PlayerCharacterEnum, Dictionary<AbilityEnum, int>> pEachAvatarAbilityUse
		{
			get
			{
				return each_avatar_ability_use_;
			}
		}
			
		public Dictionary<PlayerCharacterEnum, float> pEachAvatarHealed
		{
			get
			{
				return each_avatar_healed_;
			}
		}
			
		public Dictionary<PlayerCharacterEnum, Dictionary<DamageOwnerCategoryEnum, float>> pEachAvatarReceivedDamages
		{
			get
			{
				return each_avatar_received_damages_;
			}
		}
			
		public Dictionary<PlayerCharacterEnum, int> pEachAvatarDeathCount
		{
			get
			{
				return each_avatar_death_count_;
			}
		}
			
		public Dictionary<PlayerCharacterEnum, float> pEachAvatarRunTime
		{
			get
			{
				return each_avatar_run_time_;
			}
		}
		
		public float pTotalSessionTime
		{
			get
			{
				return total_session_time_;
			}
		}
		
		public void EnemyKilled(EnemyCharacterEnum enemy)
		{			
			if(CheatComponent.sSingleton.pIsCheating)
			{
				return;	
			}
			
			each_enemy_killed_.SafeAddToItem(enemy, 1);
		}
		
		public void AvatarAbilityUsed(PlayerCharacterEnum avatar, PlayerAbilityEnum player_ability)
		{
			if(CheatComponent.sSingleton.pIsCheating)
			{
				return;	
			}
			AbilityEnum ability = player_ability.GetAbilityEnum();
			
			// Counts live in a nested table: avatar first, then ability.
			each_avatar_ability_use_.SafeGetItem(avatar).SafeAddToItem(ability, 1);
		}
		
		public void AvatarHealed(PlayerCharacterEnum avatar, float value)
		{
			if(CheatComponent.sSingleton.pIsCheating)
			{
				return;	
			}
			
			each_avatar_healed_.SafeAddToItem(avatar, value);
		}
		
		public void AvatarReceivedDamage(PlayerCharacterEnum avatar, DamageOwnerCategoryEnum owner_category, float damage_value)
		{			
			each_avatar_received_damages_.SafeGetItem(avatar).SafeAddToItem(owner_category, damage_value);
		}
		
		public void AvatarDied(PlayerCharacterEnum avatar)
		{						
			each_avatar_death_count_.SafeAddToItem(avatar, 1);			
		}		
	
		public void RunStarted()
		{
			PlayerCharacterEnum avatar = GameManagerComponent.sSingleton.GetActivePlayerEnum();
			// Opens the run-time interval; time before this point is not counted as run time.
			last_added_run_time_ = UnityEngine.Time.realtimeSinceStartup;
			is_in_run_ = true;
			
			string analytics_avatar = avatar.GetAnalyticsName();
			// Ability points are read as a float stat and truncated to int for analytics.
			int ability_points = (int)StatStaticDataContainer.sSingleton.GetPlayerStat(avatar, StatEnum.AbilityPoints).GetValue();
			AnalyticsUtility.RunStart(analytics_avatar, ability_points);
		}
		
		public void RunFinished()
		{
			// The final interval is added while the in-run flag is still true; reversing these two
			// lines would drop it.
			UpdateRunTime();
			is_in_run_ = false;
		}
		
		public void AvatarLevelup(PlayerCharacterEnum avatar)
		{						
			// Run time is brought up to date first, so the current runtime read below includes the
			// interval just ended.
			UpdateRunTime();
			
			float last_levelup_time = each_avatar_last_levelup_runtime_.SafeGetItem(avatar, 0f);
			float current_runtime = each_avatar_run_time_.GetAvatarRunTime(avatar);
			each_avatar_last_levelup_runtime_.SafeSetItem(avatar, current_runtime);
			
			int current_level = (int)StatStaticDataContainer.sSingleton.GetPlayerStat(avatar, StatEnum.Level).GetValue();
			
			// Example: last level-up at 40 seconds of run time and now 100 gives 60. The first
			// level-up measures from 0, because a missing entry defaults to 0.
			float diff_time = current_runtime - last_levelup_time;
			
			string analytics_avatar = avatar.GetAnalyticsName();
			AnalyticsUtility.AvatarLevelUp(analytics_avatar, current_level, diff_time);
		}	
		
		public void AvatarUpgraded(PlayerCharacterEnum avatar, List<Valrarel.Pair<PlayableCharacterUpgradeEnum, int>> upgrades)
		{		
			++last_upgrade_index_;
			
			string analytics_avatar = avatar.GetAnalyticsName();
			int current_level = (int)StatStaticDataContainer.sSingleton.GetPlayerStat(avatar, StatEnum.Level).GetValue();
			
			// Each upgrade in the batch is reported separately, but all share the same level and
			// batch index.
			for(int i = 0; i < upgrades.Count; ++i)
			{
				string upgrade_name = upgrades[i].pPair1.GetAnalyticName();
				AnalyticsUtility.AvatarUpgrade(analytics_avatar, upgrade_name, upgrades[i].pPair2, current_level, last_upgrade_index_);
			}
		}
		
		public void SessionFinished()
		{			
			UpdateSessionTime();
			
			UpdateRunTime();
			// Sums run time over all avatars, not just the active one.
			float total_run_time = each_avatar_run_time_.GetTotalRunTime();
			
			AnalyticsUtility.SessionFinished(	total_session_time_,
			                                 total_run_time,
				total_session_time_ - total_run_time);
		}
		
		//=================================================================== private
		
		private void UpdateSessionTime()
		{
			// Adds the real time elapsed since the last update, then moves the baseline forward so
			// the same time is never added twice.
			total_session_time_ += UnityEngine.Time.realtimeSinceStartup - last_added_session_time_;
			last_added_session_time_ = UnityEngine.Time.realtimeSinceStartup;
		}
		
		private void UpdateRunTime()
		{
			PlayerCharacterEnum avatar = GameManagerComponent.sSingleton.GetActivePlayerEnum();
			if(is_in_run_)
			{
				// All elapsed time goes to whichever avatar is active at the moment of the update.
				each_avatar_run_time_.SafeAddToItem(avatar, UnityEngine.Time.realtimeSinceStartup - last_added_run_time_);
				last_added_run_time_ = UnityEngine.Time.realtimeSinceStartup;
			}
		}
		
		public void MementoLoadFailed()
		{			
		}
		
		public void MementoLoadDone(DataMementoBase memento)
		{		
			// Restarts session timing after a load, so the loaded total is not incremented by time
			// before the load.
			last_added_session_time_ = UnityEngine.Time.realtimeSinceStartup;		
		}
		
		public void BeforeCreatingMemento()
		{		
			// Pending session time is folded in first, so a memento created now includes the
			// session time up to this moment.
			UpdateSessionTime();
		}
		
		public void AfterMementoCreated(DataMementoBase memento)
		{			
		}		
	}
}
