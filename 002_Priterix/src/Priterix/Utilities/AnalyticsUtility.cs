/*
 * Builds and sends Unity Analytics custom events for floor ends, run ends, avatar level-ups,
 * upgrades, run starts and session ends. Each public method packs its arguments into a
 * string-keyed dictionary using the Parameters names and passes it to CustomEvent. CustomEvent
 * submits the event only outside the editor and logs a report of the result. Per-ability,
 * per-damage-owner and per-enemy breakdowns are flattened into one key per enum value or listed
 * category, and kill counts are split across two events per finish. No state is kept between
 * calls, so the methods can be called in any order.
 */
using UnityEngine;
using System.Text;
using System.Collections.Generic;
using Priterix.Player;
using Priterix.Enemy;
using Priterix.Effect;
using Priterix.King;
using Valrarel.Utilities;

namespace Priterix.Utilities
{
  /// <summary>
  /// Stateless entry point for analytics. Every public method builds a fresh dictionary and ends in
  /// CustomEvent, so a call either sends one event or, for the KilledEnemy methods, sends two.
  /// </summary>
  public static class AnalyticsUtility
  {
    /// <summary>
    /// Event names passed to Analytics.CustomEvent. A floor or run finish is reported as several
    /// events with these names, so each event keeps fewer parameters.
    /// </summary>
    public static class Events
    {
      public const string kFloorFinished_Overall = "FloorFinished_Overall";
      public const string kFloorFinished_StartingState = "FloorFinished_StartingState";
      public const string kFloorFinished_Ability = "FloorFinished_Ability";
      public const string kFloorFinished_ReceivedDamages = "FloorFinished_ReceivedDamages";
      public const string kFloorFinished_KilledEnemy1 = "FloorFinished_KilledEnemy1";
      public const string kFloorFinished_KilledEnemy2 = "FloorFinished_KilledEnemy2";
      public const string kRunFinished_Overall = "RunFinished_Overall";
      public const string kRunFinished_Result = "RunFinished_Result";
      public const string kRunFinished_StartingState = "RunFinished_StartingState";
      public const string kRunFinished_Ability = "RunFinished_Ability";
      public const string kRunFinished_ReceivedDamages = "RunFinished_ReceivedDamages";
      public const string kRunFinished_KilledEnemy1 = "RunFinished_KilledEnemy1";
      public const string kRunFinished_KilledEnemy2 = "RunFinished_KilledEnemy2";
      public const string kAvatarLevelUp = "AvatarLevelUp";
      public const string kAvatarUpgrade = "AvatarUpgrade";
      public const string kRunStart = "RunStart";
      public const string kSessionFinished = "SessionFinished";
    }

    /// <summary>
    /// Parameter keys shared by the events, so the same quantity has the same key in every event.
    /// The sent key is the string value and not the constant's name, so editing a value changes the
    /// field name seen in the collected data.
    /// </summary>
    public static class Parameters
    {
      public const string kAvatar = "Avatar";
      public const string kFloorName = "FloorName";
      public const string kDuration = "Duration";
      public const string kStartingXP = "StartingXP";
      public const string kTotalXPGain = "TotalXPGain";
      public const string kStartingLevel = "StartingLevel";
      public const string kTotalLevelGain = "TotalLevelGain";
      public const string kTotalKilledEnemy = "TotalKilledEnemy";
      public const string kTotalHeal = "TotalHeal";
      public const string kTotalReceivedDamage = "TotalRecievedDamage";
      public const string kStartingTotalRunTime = "StartingTotalRunTime";
      public const string kStartingTotalSessionTime = "StartingTotalSessionTime";
      public const string kStartingTotalDeath = "StartingTotalDeath";
      public const string kRunTimeSinceLastLevelUp = "RunTimeSinceLastLevelUp";
      public const string kAvatarLevel = "AvatarLevel";
      public const string kUpgradeName = "UpgradeName";
      public const string kUpgradeLevel = "UpgradeLevel";
      public const string kUpgradeIndex = "UpgradeIndex";
      public const string kUnusedUpgradePoint = "UnusedUpgradePoint";
      public const string kRunFinishReason = "RunFinishReason";
      public const string kPassedFloors = "PassedFloors";
      public const string kLastFloorName = "LastFloorName";
      public const string kTotalSessionTime = "TotalSessionTime";
      public const string kTotalRunTime = "TotalRunTime";
      public const string kTotalNonRunTime = "TotalNonRunTime";
      /// <summary>
      /// This is not a per-event parameter. It is the bucket key under which
      /// AddReceivedDamagesToDictionary sums damage from categories outside its list.
      /// </summary>
      public const string kOthersDamageOwnerCategory = "Others";
    }

    /// <summary>
    /// Sends one event with ten fields. The int and float arguments are boxed into the dictionary
    /// with their own types, so level and kill counts go out as integers and XP, time and damage as
    /// floats.
    /// </summary>
    public static void FloorFinished_Overall(string avatar, string floor_name, float duration, float starting_xp, int starting_level,
      float total_xp_gain, int total_level_gain, int total_killed_enemy, float total_heal, float total_received_damage)
    {
      var event_data = new Dictionary<string, object>
      {
        { Parameters.kAvatar, avatar },
        { Parameters.kFloorName, floor_name },
        { Parameters.kDuration, duration },
        { Parameters.kStartingXP, starting_xp },
        { Parameters.kStartingLevel, starting_level },
        { Parameters.kTotalXPGain, total_xp_gain },
        { Parameters.kTotalLevelGain, total_level_gain },
        { Parameters.kTotalKilledEnemy, total_killed_enemy },
        { Parameters.kTotalHeal, total_heal },
        { Parameters.kTotalReceivedDamage, total_received_damage }
      };

      CustomEvent(Events.kFloorFinished_Overall, event_data);
    }

    /// <summary>
    /// Same layout as RunFinished_StartingState, but keyed by floor name. It reports the player's
    /// lifetime totals as they stood when the floor began, together with the floor's duration.
    /// </summary>
    public static void FloorFinished_StartingState(string avatar, string floor_name, float duration, float starting_xp, int starting_level,
      float starting_total_run_time, float starting_total_session_time, int starting_total_death)
    {
      var event_data = new Dictionary<string, object>
      {
        { Parameters.kAvatar, avatar },
        { Parameters.kFloorName, floor_name },
        { Parameters.kDuration, duration },
        { Parameters.kStartingXP, starting_xp },
        { Parameters.kStartingLevel, starting_level },
        { Parameters.kStartingTotalRunTime, starting_total_run_time },
        { Parameters.kStartingTotalSessionTime, starting_total_session_time },
        { Parameters.kStartingTotalDeath, starting_total_death }
      };

      CustomEvent(Events.kFloorFinished_StartingState, event_data);
    }

    /// <summary>
    /// Emits one field per AbilityEnum value, in addition to avatar, floor name and duration.
    /// Adding an enum member therefore adds a field to this event.
    /// </summary>
    public static void FloorFinished_Ability(string avatar, string floor_name, float duration,
      System.Collections.Generic.Dictionary<AbilityEnum, int> each_ability_use)
    {
      var event_data = new Dictionary<string, object>
      {
        { Parameters.kAvatar, avatar },
        { Parameters.kFloorName, floor_name },
        { Parameters.kDuration, duration },
      };

      // Enum.GetValues yields every declared value, including aliases that share a number.
      // Dictionary.Add throws if two analytics names collide or if one equals Avatar, FloorName or
      // Duration.
      var abilities = System.Enum.GetValues(typeof(AbilityEnum));
      for (int i = 0; i < abilities.Length; i++)
      {
        var ability = (AbilityEnum)abilities.GetValue(i);
        event_data.Add(ability.GetAnalyticsName(), each_ability_use.GetAbilityUse(ability));
      }

      CustomEvent(Events.kFloorFinished_Ability, event_data);
    }

    /// <summary>
    /// Damage fields are built by AddReceivedDamagesToDictionary, then the Cheat entry is removed
    /// before sending.
    /// </summary>
    public static void FloorFinished_ReceivedDamages(string avatar, string floor_name, float duration,
      float total_received_damage, System.Collections.Generic.Dictionary<DamageOwnerCategoryEnum, float> received_damages)
    {
      var event_data_def = new Dictionary<string, object>
      {
        { Parameters.kAvatar, avatar },
        { Parameters.kFloorName, floor_name },
        { Parameters.kDuration, duration },
        { Parameters.kTotalReceivedDamage, total_received_damage },
      };

      // event_data and event_data_def refer to the same dictionary object. Changes through either
      // name affect the sent data.
      var event_data = event_data_def;
      // Cheat is listed so that its damage is not folded into Others. For example, with input
      // {NormalEnemy: 10, Cheat: 5, an unlisted category: 3}, the event gets NormalEnemy 10,
      // Champion 0, Boss 0, Hazard 0 and Others 3, and Cheat is removed below.
      AddReceivedDamagesToDictionary(event_data, received_damages, new List<DamageOwnerCategoryEnum>
      {
        DamageOwnerCategoryEnum.NormalEnemy,
        DamageOwnerCategoryEnum.Champion,
        DamageOwnerCategoryEnum.Boss,
        DamageOwnerCategoryEnum.Hazard,
        DamageOwnerCategoryEnum.Cheat
      });

      // Removes the Cheat key, which AddReceivedDamagesToDictionary always adds, so cheat damage
      // is dropped from the event entirely rather than counted as Others.
      event_data.Remove(DamageOwnerCategoryEnum.Cheat.GetAnalyticsName());

      CustomEvent(Events.kFloorFinished_ReceivedDamages, event_data);
    }

    /// <summary>
    /// Splits per-enemy kill counts across two events, six enemies in the first and five in the
    /// second. Each event repeats avatar, floor name, duration and total kills so that it can be
    /// read on its own.
    /// </summary>
    public static void FloorFinished_KilledEnemy(string avatar, string floor_name, float duration,
      int total_killed_enemy, System.Collections.Generic.Dictionary<EnemyCharacterEnum, int> each_enemy_killed)
    {
      {
        // Each block needs its own base dictionary. AddKilledEnemiesToDictionary uses Add, and the
        // two events must carry different enemy keys.
        var event_data = CreateFloorFinished_KilledEnemyBaseDictionary(avatar, floor_name, duration, total_killed_enemy);
        AddKilledEnemiesToDictionary(event_data, each_enemy_killed, new List<EnemyCharacterEnum>
        {
          EnemyCharacterEnum.DarkClaw, EnemyCharacterEnum.Bat,
          EnemyCharacterEnum.ArcherGoblin, EnemyCharacterEnum.MasherGoblin,
          EnemyCharacterEnum.Skeleton, EnemyCharacterEnum.DarkShaman
        });

        CustomEvent(Events.kFloorFinished_KilledEnemy1, event_data);
      }

      {
        var event_data = CreateFloorFinished_KilledEnemyBaseDictionary(avatar, floor_name, duration, total_killed_enemy);
        AddKilledEnemiesToDictionary(event_data, each_enemy_killed, new List<EnemyCharacterEnum>
        {
          EnemyCharacterEnum.DarkWizard, EnemyCharacterEnum.SpiderQueen,
          EnemyCharacterEnum.GreenSpider, EnemyCharacterEnum.RedSpider,
          EnemyCharacterEnum.GoblinQueen
        });

        CustomEvent(Events.kFloorFinished_KilledEnemy2, event_data);
      }
    }

    /// <summary>
    /// Mirrors FloorFinished_Overall field for field, except that run_finish_reason replaces the
    /// floor name.
    /// </summary>
    public static void RunFinished_Overall(string avatar, string run_finish_reason, float duration, float starting_xp, int starting_level,
      float total_xp_gain, int total_level_gain, int total_killed_enemy, float total_heal, float total_received_damage)
    {
      var event_data = new Dictionary<string, object>
      {
        { Parameters.kAvatar, avatar },
        { Parameters.kRunFinishReason, run_finish_reason },
        { Parameters.kDuration, duration },
        { Parameters.kStartingXP, starting_xp },
        { Parameters.kStartingLevel, starting_level },
        { Parameters.kTotalXPGain, total_xp_gain },
        { Parameters.kTotalLevelGain, total_level_gain },
        { Parameters.kTotalKilledEnemy, total_killed_enemy },
        { Parameters.kTotalHeal, total_heal },
        { Parameters.kTotalReceivedDamage, total_received_damage }
      };

      CustomEvent(Events.kRunFinished_Overall, event_data);
    }

    /// <summary>
    /// Summarizes how far the run got: how many floors were passed and the name of the last floor
    /// reached.
    /// </summary>
    public static void RunFinished_Result(string avatar, string run_finish_reason, float duration, int passed_floors, string last_floor_name)
    {
      var event_data = new Dictionary<string, object>
      {
        { Parameters.kAvatar, avatar },
        { Parameters.kRunFinishReason, run_finish_reason },
        { Parameters.kDuration, duration },
        { Parameters.kPassedFloors, passed_floors },
        { Parameters.kLastFloorName, last_floor_name }
      };

      CustomEvent(Events.kRunFinished_Result, event_data);
    }

    /// <summary>
    /// Run-level counterpart of FloorFinished_StartingState, with run_finish_reason in place of the
    /// floor name.
    /// </summary>
    public static void RunFinished_StartingState(string avatar, string run_finish_reason, float duration, float starting_xp, int starting_level,
      float starting_total_run_time, float starting_total_session_time, int starting_total_death)
    {
      var event_data = new Dictionary<string, object>
      {
        { Parameters.kAvatar, avatar },
        { Parameters.kRunFinishReason, run_finish_reason },
        { Parameters.kDuration, duration },
        { Parameters.kStartingXP, starting_xp },
        { Parameters.kStartingLevel, starting_level },
        { Parameters.kStartingTotalRunTime, starting_total_run_time },
        { Parameters.kStartingTotalSessionTime, starting_total_session_time },
        { Parameters.kStartingTotalDeath, starting_total_death }
      };

      CustomEvent(Events.kRunFinished_StartingState, event_data);
    }

    /// <summary>
    /// Same per-ability flattening as FloorFinished_Ability, so the same Add collision rules apply
    /// to ability analytics names.
    /// </summary>
    public static void RunFinished_Ability(string avatar, string run_finish_reason, float duration,
      System.Collections.Generic.Dictionary<AbilityEnum, int> each_ability_use)
    {
      var event_data = new Dictionary<string, object>
      {
        { Parameters.kAvatar, avatar },
        { Parameters.kRunFinishReason, run_finish_reason },
        { Parameters.kDuration, duration },
      };

      var abilities = System.Enum.GetValues(typeof(AbilityEnum));
      for (int i = 0; i < abilities.Length; i++)
      {
        var ability = (AbilityEnum)abilities.GetValue(i);
        event_data.Add(ability.GetAnalyticsName(), each_ability_use.GetAbilityUse(ability));
      }

      CustomEvent(Events.kRunFinished_Ability, event_data);
    }

    /// <summary>
    /// Same damage breakdown as FloorFinished_ReceivedDamages. Listed owners get their own field or
    /// 0, unlisted categories are summed into Others, and Cheat is dropped.
    /// </summary>
    public static void RunFinished_ReceivedDamages(string avatar, string run_finish_reason, float duration,
      float total_received_damage, System.Collections.Generic.Dictionary<DamageOwnerCategoryEnum, float> received_damages)
    {
      var event_data_def = new Dictionary<string, object>
      {
        { Parameters.kAvatar, avatar },
        { Parameters.kRunFinishReason, run_finish_reason },
        { Parameters.kDuration, duration },
        { Parameters.kTotalReceivedDamage, total_received_damage },
      };

      var event_data = event_data_def;
      AddReceivedDamagesToDictionary(event_data, received_damages, new List<DamageOwnerCategoryEnum>
      {
        DamageOwnerCategoryEnum.NormalEnemy,
        DamageOwnerCategoryEnum.Champion,
        DamageOwnerCategoryEnum.Boss,
        DamageOwnerCategoryEnum.Hazard,
        DamageOwnerCategoryEnum.Cheat
      });

      // Cheat was included in the owner list only to keep it out of Others. Removing it here keeps
      // cheat damage out of the sent event.
      event_data.Remove(DamageOwnerCategoryEnum.Cheat.GetAnalyticsName());

      CustomEvent(Events.kRunFinished_ReceivedDamages, event_data);
    }

    /// <summary>
    /// Same two-event kill split as FloorFinished_KilledEnemy, built on a base keyed by
    /// run_finish_reason.
    /// </summary>
    public static void RunFinished_KilledEnemy(string avatar, string run_finish_reason, float duration,
      int total_killed_enemy, System.Collections.Generic.Dictionary<EnemyCharacterEnum, int> each_enemy_killed)
    {
      {
        var event_data = CreateRunFinished_KilledEnemyBaseDictionary(avatar, run_finish_reason, duration, total_killed_enemy);
        AddKilledEnemiesToDictionary(event_data, each_enemy_killed, new List<EnemyCharacterEnum>
        {
          EnemyCharacterEnum.DarkClaw, EnemyCharacterEnum.Bat,
          EnemyCharacterEnum.ArcherGoblin, EnemyCharacterEnum.MasherGoblin,
          EnemyCharacterEnum.Skeleton, EnemyCharacterEnum.DarkShaman
        });

        CustomEvent(Events.kRunFinished_KilledEnemy1, event_data);
      }

      {
        // A fresh base dictionary for the second group, since the enemy keys differ from the first
        // event.
        var event_data = CreateRunFinished_KilledEnemyBaseDictionary(avatar, run_finish_reason, duration, total_killed_enemy);
        AddKilledEnemiesToDictionary(event_data, each_enemy_killed, new List<EnemyCharacterEnum>
        {
          EnemyCharacterEnum.DarkWizard, EnemyCharacterEnum.SpiderQueen,
          EnemyCharacterEnum.GreenSpider, EnemyCharacterEnum.RedSpider,
          EnemyCharacterEnum.GoblinQueen
        });

        CustomEvent(Events.kRunFinished_KilledEnemy2, event_data);
      }
    }

    /// <summary>
    /// Reports a level reached, together with the run time elapsed since the previous level-up.
    /// </summary>
    public static void AvatarLevelUp(string avatar, int level, float run_time_since_last_level_up)
    {
      var event_data = new Dictionary<string, object>
      {
        { Parameters.kAvatar, avatar },
        { Parameters.kAvatarLevel, level },
        { Parameters.kRunTimeSinceLastLevelUp, run_time_since_last_level_up }
      };

      CustomEvent(Events.kAvatarLevelUp, event_data);
    }

    /// <summary>
    /// Reports one upgrade purchase: the upgrade's name and new level, the avatar level at the
    /// time, and the upgrade's index.
    /// </summary>
    public static void AvatarUpgrade(string avatar, string upgrade_name, int upgrade_level, int avatar_level, int upgrade_index)
    {
      var event_data = new Dictionary<string, object>
      {
        { Parameters.kAvatar, avatar },
        { Parameters.kUpgradeName, upgrade_name },
        { Parameters.kUpgradeLevel, upgrade_level },
        { Parameters.kAvatarLevel, avatar_level },
        { Parameters.kUpgradeIndex, upgrade_index }
      };

      CustomEvent(Events.kAvatarUpgrade, event_data);
    }

    /// <summary>
    /// Sent when a run begins, with the number of upgrade points the player has not spent.
    /// </summary>
    public static void RunStart(string avatar, int unused_upgrade_point)
    {
      var event_data = new Dictionary<string, object>
      {
        { Parameters.kAvatar, avatar },
        { Parameters.kUnusedUpgradePoint, unused_upgrade_point }
      };

      CustomEvent(Events.kRunStart, event_data);
    }

    /// <summary>
    /// Sent at session end with the time split into run time and non-run time, each passed in by
    /// the caller.
    /// </summary>
    public static void SessionFinished(float total_session_time, float total_run_time, float total_non_run_time)
    {
      var event_data = new Dictionary<string, object>
      {
        { Parameters.kTotalSessionTime, total_session_time },
        { Parameters.kTotalRunTime, total_run_time },
        { Parameters.kTotalNonRunTime, total_non_run_time }
      };

      CustomEvent(Events.kSessionFinished, event_data);
    }

    /// <summary>
    /// Returns true only when not running in the editor and the result is Ok. In the editor nothing
    /// is sent or logged, and the result is false. When fake is true the Analytics call is skipped,
    /// Ok is assumed, and the log line is prefixed with [FAKE]. The public methods here discard the
    /// return value.
    /// </summary>
    private static bool CustomEvent(string custom_event_name, Dictionary<string, object> event_data, bool fake = false)
    {
      if (!Application.isEditor)
      {
        // The result is computed before any logging so that the log line can report success or the
        // failure code.
        var result = fake ? UnityEngine.Analytics.AnalyticsResult.Ok : UnityEngine.Analytics.Analytics.CustomEvent(custom_event_name, event_data);
        StringBuilder builder = new StringBuilder();

        if (fake)
        {
          builder.AppendWithColor("[FAKE] ", "red");
        }

        builder.Append("Analytic event '");
        builder.AppendWithColor(custom_event_name, "orange");
        builder.Append("' ");

        if (result == UnityEngine.Analytics.AnalyticsResult.Ok)
        {
          builder.AppendWithColor("submitted.", "lime");
        }
        else
        {
          // On failure the AnalyticsResult enum value is concatenated into the message by name,
          // showing why the submission did not go through.
          builder.AppendWithColor("failed (" + result + ").", "red");
        }

        builder.Append(" : ");
        // Appends a report of the full event dictionary, so the sent parameters can be checked in
        // the player log.
        builder.Append(Valrarel.Utilities.LogUtility.GetLogReport(event_data, true));

        Debug.Log(builder);

        return result == UnityEngine.Analytics.AnalyticsResult.Ok;
      }
      else
      {
        return false;
      }
    }

    /// <summary>
    /// Adds one float field per listed owner plus an Others total to the dictionary. All additions
    /// use Add, so the dictionary must not already contain any of these keys.
    /// </summary>
    private static void AddReceivedDamagesToDictionary(Dictionary<string, object> dictionary,
      System.Collections.Generic.Dictionary<DamageOwnerCategoryEnum, float> received_damages,
      List<DamageOwnerCategoryEnum> owners)
    {
      float others = 0f;
      // Listed owners copy their damage under their analytics name. Every other category's damage
      // is summed into others, so no damage outside the list is lost from the totals.
      foreach (var other in received_damages)

      {
        var owner = other.Key;
        if (owners.Contains(owner))
        {
          dictionary.Add(owner.GetAnalyticsName(), other.Value);
        }
        else
        {
          others += other.Value;
        }
      }

      // Fills 0 for listed owners absent from received_damages, so every event has the same set of
      // keys whatever damage occurred.
      for (int i = 0; i < owners.Count; i++)
      {
        var owner = owners[i];
        var analytic_name = owner.GetAnalyticsName();
        if (!dictionary.ContainsKey(analytic_name))
        {
          dictionary.Add(analytic_name, 0f);
        }
      }

      // Others is always added, even when it is 0, so the key is present in every damage event.
      dictionary.Add(Parameters.kOthersDamageOwnerCategory, others);
    }

    /// <summary>
    /// Base fields for the run kill events: avatar, finish reason, duration and total kills. Each
    /// call returns a new dictionary.
    /// </summary>
    private static Dictionary<string, object> CreateRunFinished_KilledEnemyBaseDictionary(string avatar, string run_finish_reason, float duration, int total_killed_enemy)
    {
      return new Dictionary<string, object>
      {
        { Parameters.kAvatar, avatar },
        { Parameters.kRunFinishReason, run_finish_reason },
        { Parameters.kDuration, duration },
        { Parameters.kTotalKilledEnemy, total_killed_enemy }
      };
    }

    /// <summary>
    /// Floor counterpart of the run base dictionary, keyed by floor name instead of finish reason.
    /// </summary>
    private static Dictionary<string, object> CreateFloorFinished_KilledEnemyBaseDictionary(string avatar, string floor_name, float duration, int total_killed_enemy)
    {
      return new Dictionary<string, object>
      {
        { Parameters.kAvatar, avatar },
        { Parameters.kFloorName, floor_name },
        { Parameters.kDuration, duration },
        { Parameters.kTotalKilledEnemy, total_killed_enemy }
      };
    }

    /// <summary>
    /// Adds one field per enemy in the given list, in list order, with the value from
    /// GetKilledEnemy. Enemies not in the list are not reported here, and a repeated analytics name
    /// makes Add throw.
    /// </summary>
    private static void AddKilledEnemiesToDictionary(Dictionary<string, object> dictionary, System.Collections.Generic.Dictionary<EnemyCharacterEnum, int> each_enemy_killed, List<EnemyCharacterEnum> enemies)
    {
      for (int j = 0; j < enemies.Count; j++)
      {
        var enemy = enemies[j];
        var analytic_name = enemy.GetEnemyAnalyticName();
        dictionary.Add(analytic_name, each_enemy_killed.GetKilledEnemy(enemy));
      }
    }
  }
}
