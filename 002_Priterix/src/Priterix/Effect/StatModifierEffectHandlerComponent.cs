/*
 * Applies stat modifier effects to stats. InitializeOnCreated stores the StatComponent and
 * registers this handler for ModifyStat effects on one or more EffectReceivers. Afterwards each
 * effect start adds the effect's modifier to the stat it names, and each effect end removes it.
 * The stat is looked up again on every call, so initialization must come first or the stat
 * component is null.
 */
using Valrarel.Utilities;
using System.Collections.Generic;
using UnityEngine;
using Priterix.Stat;

namespace Priterix.Effect {
    public class StatModifierEffectHandlerComponent : MonoBehaviour, IEffectHandler {
        private StatComponent stat_component_;

        /// <summary>
        /// Wraps the single receiver in a list so both overloads share one registration path.
        /// </summary>
        public void InitializeOnCreated(EffectReceiver effect_receiver, StatComponent stat_component) {
            List<EffectReceiver> effect_receivers = new List<EffectReceiver>();
            effect_receivers.Add(effect_receiver);
            this.InitializeOnCreated(effect_receivers, stat_component);
        }

        public void InitializeOnCreated(List<EffectReceiver> effect_receivers, StatComponent stat_component) {
            this.stat_component_ = stat_component;
            for (int i = 0; i < effect_receivers.Count; ++i) {
                effect_receivers[i].RegisterEffectHandler(EffectEnum.ModifyStat, this);
            }
        }

        public void HandleEffectStart(IEffect effect) {
            // The cast throws InvalidCastException for any effect that isn't a StatModifierEffect.
            StatModifierEffect stat_modifier_effect = (StatModifierEffect) effect;
            Valrarel.Data.StatComponentEntry stat = stat_component_.FindStat(stat_modifier_effect.GetStatEnum());

            // A missing stat is logged with this GameObject's name, and the effect is ignored
            // rather than thrown on.
            if (stat == null) {
                LogUtility.Log(gameObject.name, "Trying to add a modifier to " + stat_modifier_effect.GetStatEnum().ToString() + " stat while it doesn't exist on this object.", LogTypeEnum.Error);
                return;
            }

            stat.pModification.AddModifier(stat_modifier_effect.GetModifier());
        }

        public void HandleEffectUpdate(IEffect effect) {
            // Unused.
        }

        public void HandleEffectEnd(IEffect effect) {
            StatModifierEffect stat_modifier_effect = (StatModifierEffect) effect;
            Valrarel.Data.StatComponentEntry stat = stat_component_.FindStat(stat_modifier_effect.GetStatEnum());

            if (stat == null) {
                LogUtility.Log(gameObject.name, "Trying to remove a modifier from " + stat_modifier_effect.GetStatEnum().ToString() + " stat while it doesn't exist on this object.", LogTypeEnum.Error);
                return;
            }

            // RemoveModifier gets whatever GetModifier returns now, so start and end only pair up
            // when it yields the same modifier both times.
            stat.pModification.RemoveModifier(stat_modifier_effect.GetModifier());
        }

        public void EffectCanceled(IEffect effect) {

        }

    }
}
