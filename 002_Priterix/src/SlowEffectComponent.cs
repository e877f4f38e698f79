using System.Collections.Generic;
using UnityEngine;

public class SlowEffectComponent : MonoBehaviour, Priterix.Effect.IEffectHandler {
    Valrarel.Data.StatComponentEntry moveSpeed;

    public void InitializeOnCreated(Priterix.Effect.EffectReceiver effect_receiver, Priterix.Stat.StatComponent stats_component) {
        List<Priterix.Effect.EffectReceiver> effect_receivers = new List<Priterix.Effect.EffectReceiver>();
        effect_receivers.Add(effect_receiver);
        this.InitializeOnCreated(effect_receivers, stats_component);
    }
    public void InitializeOnCreated(List<Priterix.Effect.EffectReceiver> effect_receivers, Priterix.Stat.StatComponent stats_component) {
        for (int i = 0; i < effect_receivers.Count; ++i) {
            effect_receivers[i].RegisterEffectHandler(Priterix.Effect.EffectEnum.Slow, this);
        }

        this.moveSpeed = stats_component.FindStat(Priterix.Stat.StatEnum.MoveSpeed); // We need move speed stat modification mechanism in order to implement the slow effect.
    }

    public void OnReleaseUnregister(Priterix.Effect.EffectReceiver effect_receiver, Priterix.Stat.StatComponent stats_component) {
        List<Priterix.Effect.EffectReceiver> effect_receivers = new List<Priterix.Effect.EffectReceiver>();
        effect_receivers.Add(effect_receiver);
        this.OnReleaseUnregister(effect_receivers, stats_component);
    }
    public void OnReleaseUnregister(List<Priterix.Effect.EffectReceiver> effect_receivers, Priterix.Stat.StatComponent stats_component) {
        for (int i = 0; i < effect_receivers.Count; ++i) {
            effect_receivers[i].UnregisterEffectHandler(Priterix.Effect.EffectEnum.Slow, this);
        }
    }

    public void HandleEffectEnd(Priterix.Effect.IEffect effect) {
        // Whe the slow effect ended, we remove its data from move speed stat.
        moveSpeed.pModification.RemoveModifier((effect as Priterix.Effect.SlowEffect).GetSpeedMultiplier());
    }

    public void HandleEffectStart(Priterix.Effect.IEffect effect) {
        // When an effect is started we will multiply the player's move speed with effect's multiplier value.
        moveSpeed.pModification.AddModifier((effect as Priterix.Effect.SlowEffect).GetSpeedMultiplier());
    }

    public void HandleEffectUpdate(Priterix.Effect.IEffect effect) {
        // Unused.
    }

    public void EffectCanceled(Priterix.Effect.IEffect effect) {
        // Unused.
    }
}
