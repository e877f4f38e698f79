/*
 * Read helpers over the GameStats dictionaries that return 0 when the final key is missing.
 * Because of this, GameRunStats can subtract a baseline without checking keys. GetTotalRunTime
 * adds up the run time of every avatar.
 */
using Priterix.Enemy;
using Priterix.Player;
using System.Collections.Generic;
using Priterix.Effect;
using Valrarel.Utilities;

namespace Priterix.King
{
	public static class GameStatsExtensions
	{
		public static float GetAvatarRunTime(this Dictionary<PlayerCharacterEnum, float> each_avatar_run_time, PlayerCharacterEnum avatar)
		{
			return each_avatar_run_time.SafeGetItem(avatar, 0f);
		}
		
		public static float GetTotalRunTime(this Dictionary<PlayerCharacterEnum, float> each_avatar_run_time)
		{
			float total = 0f;
			
			// An empty dictionary gives 0. Example: entries of 30 and 45.5 seconds give 75.5.
			foreach(KeyValuePair<PlayerCharacterEnum, float> item in each_avatar_run_time)
			{
				total += item.Value;	
			}
			
			return total;
		}
		
		public static int GetKilledEnemy(this Dictionary<EnemyCharacterEnum, int> each_enemy_killed, EnemyCharacterEnum enemy)
		{
			return each_enemy_killed.SafeGetItem(enemy, 0);
		}
		
		public static int GetAvatarAbilityUse(this Dictionary<PlayerCharacterEnum, Dictionary<AbilityEnum, int>> each_player_ability_use,
		                                      PlayerCharacterEnum avatar, AbilityEnum ability)
		{
			// Gets the avatar's inner ability table, then that ability's count, or 0 if the
			// ability has no entry.
			return each_player_ability_use.SafeGetItem(avatar).SafeGetItem(ability, 0);
		}
		
		public static Dictionary<AbilityEnum, int> GetAvatarAbilityUse(this Dictionary<PlayerCharacterEnum, Dictionary<AbilityEnum, int>> each_player_ability_use,
		                                      PlayerCharacterEnum avatar)
		{
			// Returns the avatar's whole ability table; ScopeFinished iterates over its keys.
			return each_player_ability_use.SafeGetItem(avatar);
		}
		
		public static int GetAbilityUse(this Dictionary<AbilityEnum, int> ability_use, AbilityEnum ability)
		{
			return ability_use.SafeGetItem(ability, 0);
		}
		
		public static float GetAvatarHealValue(this Dictionary<PlayerCharacterEnum, float> each_player_healed_value,
		                                       PlayerCharacterEnum avatar)
		{
			return each_player_healed_value.SafeGetItem(avatar, 0f);
		}
		
		public static float GetAvatarReceivedDamageValue(this Dictionary<PlayerCharacterEnum, Dictionary<DamageOwnerCategoryEnum, float>> each_avatar_damage_received,
		                                      PlayerCharacterEnum avatar, DamageOwnerCategoryEnum owner_category)
		{
			// Two-level lookup, avatar first and then damage category, defaulting to 0 when the
			// category is absent.
			return each_avatar_damage_received.SafeGetItem(avatar).SafeGetItem(owner_category, 0f);
		}
		
		public static Dictionary<DamageOwnerCategoryEnum, float> GetAvatarReceivedDamage(this Dictionary<PlayerCharacterEnum, Dictionary<DamageOwnerCategoryEnum, float>> each_avatar_damage_received,
		                                      PlayerCharacterEnum avatar)
		{
			return each_avatar_damage_received.SafeGetItem(avatar);
		}
		
		public static int GetAvatarDeathCount(this Dictionary<PlayerCharacterEnum, int> each_avatar_death_count,
			PlayerCharacterEnum avatar)
		{
			return each_avatar_death_count.SafeGetItem(avatar, 0);
		}
	}
}
