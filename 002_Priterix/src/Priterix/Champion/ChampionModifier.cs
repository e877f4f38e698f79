/*
 * Turns an enemy into a champion by adding serialized stat modifiers to eight of its stats and
 * swapping its loot dropper's chance list for the champion list. Nullify removes the same
 * modifiers and restores the saved list, so it must follow a successful Initialize. If a step in
 * Initialize throws, the error is logged and the remaining steps are skipped, which can leave the
 * enemy partly modified.
 */
using System;
using UnityEngine;
using Priterix.Enemy;
using Priterix.Loot;
using Priterix.Stat;
using Valrarel.Data;

using System.Collections.Generic;

namespace Priterix.Champion
{
    public class ChampionModifier : MonoBehaviour
    {
        EnemyBase enemy_;
        [SerializeField] StatModifier hpModifier;
        [SerializeField] StatModifier dmgModifier;
        [SerializeField] StatModifier moveSpeedModifier;
        [SerializeField] StatModifier pushbackModifier;
        [SerializeField] StatModifier hitCancelModifier;
        [SerializeField] StatModifier deathXpReward;
        [SerializeField] List<LootDropParametersChance> lootDropChampion;

        [SerializeField] StatModifier poisonDurationModifier;
        [SerializeField] StatModifier haltDurationModifier;

        /// <summary>
        /// The enemy's own drop list, saved by Initialize and put back by Nullify.
        /// </summary>
        List<LootDropParametersChance> lootDropEnemy;



        #region Overrides
        public void Initialize(EnemyBase owner)
        {
            try
            {
                // The owner is stored first, so it is set even if a later step throws.
                enemy_ = owner;
                enemy_.pStatsComponent.FindStat(StatEnum.HealthMaximum).pModification.AddModifier(hpModifier);
                enemy_.pStatsComponent.FindStat(StatEnum.Damage).pModification.AddModifier(dmgModifier);
                enemy_.pStatsComponent.FindStat(StatEnum.MoveSpeed).pModification.AddModifier(moveSpeedModifier);
                enemy_.pStatsComponent.FindStat(StatEnum.DeathXPReward).pModification.AddModifier(deathXpReward);
                enemy_.pStatsComponent.FindStat(StatEnum.HitCancelResist).pModification.AddModifier(hitCancelModifier);
                enemy_.pStatsComponent.FindStat(StatEnum.PushbackResist).pModification.AddModifier(pushbackModifier);
                enemy_.pStatsComponent.FindStat(StatEnum.HaltDurationModifier).pModification.AddModifier(haltDurationModifier);
                enemy_.pStatsComponent.FindStat(StatEnum.PoisonDurationMultiplier).pModification.AddModifier(poisonDurationModifier);

                // The original list must be saved before it is overwritten, or Nullify would have
                // nothing to restore. The champion list is assigned by reference, not copied.
                lootDropEnemy = enemy_.GetComponent<LootDropperComponent>().pDropParametersChance;
                enemy_.GetComponent<LootDropperComponent>().pDropParametersChance = lootDropChampion;
            }
            catch (Exception e)
            {
                Debug.LogError("Initializing champion modifier on '" + owner.name + "' failed!\nInner exception:'" + e + "'\n\n");
            }
        }
        /// <summary>
        /// Has no try block. Because enemy_ is cleared at the end, a second call without a new
        /// Initialize throws on the null owner.
        /// </summary>
        public void Nullify()
        {
            enemy_.pStatsComponent.FindStat(StatEnum.HealthMaximum).pModification.RemoveModifier(hpModifier);
            enemy_.pStatsComponent.FindStat(StatEnum.Damage).pModification.RemoveModifier(dmgModifier);
            enemy_.pStatsComponent.FindStat(StatEnum.MoveSpeed).pModification.RemoveModifier(moveSpeedModifier);
            enemy_.pStatsComponent.FindStat(StatEnum.DeathXPReward).pModification.RemoveModifier(deathXpReward);
            enemy_.pStatsComponent.FindStat(StatEnum.HitCancelResist).pModification.RemoveModifier(hitCancelModifier);
            enemy_.pStatsComponent.FindStat(StatEnum.PushbackResist).pModification.RemoveModifier(pushbackModifier);
            enemy_.pStatsComponent.FindStat(StatEnum.HaltDurationModifier).pModification.RemoveModifier(haltDurationModifier);
            enemy_.pStatsComponent.FindStat(StatEnum.PoisonDurationMultiplier).pModification.RemoveModifier(poisonDurationModifier);
            enemy_.GetComponent<LootDropperComponent>().pDropParametersChance = lootDropEnemy;
            enemy_ = null;
        }
        #endregion
    }
}
