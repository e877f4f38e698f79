/*
 * Passive relic that adds a Multiplying modifier of 2 to the player's Luck stat when achieved and
 * removes the same instance in Nullify. Both steps need pPlayer, which Achieve sets first.
 */
using Valrarel.Data;
using UnityEngine;
using Priterix.Loot;

namespace Priterix.DivineRelic
{
    public class LootDropChanceUpDivineRelic : PassiveDivineRelicBase
    {
        private StatModifier modifier_;

        private void Awake()
        {
            modifier_ = new StatModifier(gameObject, StatModifierType.Multiplying, 2);
        }

        protected override void OnAchieved()
        {
            pPlayer.pStatsComponent.FindStat(Stat.StatEnum.Luck).pModification.AddModifier(modifier_);
        }

        public override void Nullify()
        {
            pPlayer.pStatsComponent.FindStat(Stat.StatEnum.Luck).pModification.RemoveModifier(modifier_);
        }
    }
}
