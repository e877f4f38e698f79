/*
 * Shows status symbols for status effects and tracks which effects currently hold each symbol.
 * InitializeOnCreated must run first: it stores the symbol manager and receiver, and registers
 * this component for Status effects. On start the symbol is added if missing. On end it is removed
 * only when no other recorded effect shares it, so overlapping effects with one symbol keep it
 * visible until the last one ends.
 */
using System.Collections.Generic;
using Priterix.Effect;

namespace Priterix
{
    public class StatusEffectHandlerComponent : UnityEngine.MonoBehaviour, IEffectHandler
    {
        private StatusEffectSymbolManager symbol_manager_component_;
        private EffectReceiver effect_receiver_;
        private List<StatusEffect> effects = new List<global::Priterix.Effect.StatusEffect>();
        
        public void InitializeOnCreated(EffectReceiver effect_receiver, StatusEffectSymbolManager symbol_manager_component)
        {
            this.symbol_manager_component_ = symbol_manager_component;
            this.effect_receiver_ = effect_receiver;
            effect_receiver.RegisterEffectHandler(EffectEnum.Status, this);
        }

        public void HandleEffectStart(IEffect effect)
        {
            StatusEffect s_effect = (StatusEffect)effect;
            switch (s_effect.GetAddMode())
            {
                // ExtendTime records every effect, so the symbol stays while any of them lasts.
                // Ignore records an effect only if its symbol was absent, so later duplicates
                // leave the list unchanged.
                case StatusEffectAddMode.ExtendTime:
                    effects.Add(s_effect);
                    if (!this.symbol_manager_component_.CheckSymbol(s_effect.GetSymbol()))
                        this.symbol_manager_component_.AddSymbol(s_effect.GetSymbol());
                    break;
                case StatusEffectAddMode.Ignore:
                    if (!this.symbol_manager_component_.CheckSymbol(s_effect.GetSymbol()))
                    {
                        effects.Add(s_effect);
                        this.symbol_manager_component_.AddSymbol(s_effect.GetSymbol());
                    }
                    break;
            }
        }

        public void HandleEffectUpdate(IEffect effect)
        {
            // Removes the effect early when its symbol has disappeared from the manager and the
            // effect asked for this check.
            if (!this.symbol_manager_component_.CheckSymbol((effect as StatusEffect).GetSymbol()) 
				&& (effect as StatusEffect).GetCheckForSymbol())
            {
                this.effect_receiver_.RemoveEffect(effect);
            }
        }

        public void HandleEffectEnd(IEffect effect)
        {
            StatusEffect statusEffect = (StatusEffect)effect;
            
            // Example: A and B are ExtendTime effects with the same symbol. When A ends, B is
            // found, A is dropped from the list and the symbol stays. When B ends, no other match
            // exists, so the symbol is removed. An ignored duplicate that ends finds the recorded
            // effect, so the symbol stays.
            for (int i = 0; i < this.effects.Count; i++)
            {
                if (effects[i].GetSymbol() == statusEffect.GetSymbol() && effects[i] != statusEffect)
                {
                    this.effects.Remove(statusEffect);
                    return;
                }
            }
            
            this.symbol_manager_component_.RemoveSymbol(statusEffect.GetSymbol());
            this.effects.Remove(statusEffect);
        }

        public void EffectCanceled(IEffect effect)
        {

        }
        
    }
}
