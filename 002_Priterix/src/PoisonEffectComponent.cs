/*
 * Registers itself as the poison handler on one or more effect receivers. On each poison start it
 * adds the effect's damage multiplier as a modifier to a cached damage stat and scales the
 * effect's duration by a cached duration-multiplier stat. On poison end it removes that same
 * modifier. InitializeOnCreated must run before any effect arrives, because it fills both cached
 * stats. Objects that carry a PlayerBase component use the primary attack damage stat, and all
 * others use the general damage stat.
 */
using UnityEngine;
using Priterix.Effect;
using System.Collections.Generic;
using Valrarel.Data;
using Priterix.Stat;
using Priterix.Rune;
using Priterix.Player;
using Priterix.Character;

/// <summary>
/// caches stats from its effect receiver, to modify popular stat(s) such as damage
/// </summary>
public class PoisonEffectComponent : MonoBehaviour, IEffectHandler
{
    private StatComponentEntry damageStat;
    private StatComponentEntry poison_duration_multiplier;

    /// <summary>
    /// Returns the cached poison duration multiplier, or 1 (no scaling) when the stat was not found
    /// or initialization has not run; e.g. a 4 s poison with a multiplier of 1.5 lasts 6 s.
    /// </summary>
    public float GetDurationMultiplier()
    {
        if (poison_duration_multiplier != null)
        {
            return poison_duration_multiplier.GetValue();
        }

        return 1f + 0;
    }

    /// <summary>
    /// Wraps the single receiver in a list so both overloads share one registration path.
    /// </summary>
    public void InitializeOnCreated(EffectReceiver effect_receiver, StatComponent stats_component)
    {
        List<EffectReceiver> effect_receivers = new List<EffectReceiver>();
        effect_receivers.Add(effect_receiver);

        InitializeOnCreated(effect_receivers, stats_component);
    }


    public void InitializeOnCreated(List<EffectReceiver> effect_receivers, StatComponent stats_component)
    {
        for (int i = 0; i < effect_receivers.Count; i++)
        {
            effect_receivers[i].RegisterEffectHandler(EffectEnum.Poison, this);
        }

        poison_duration_multiplier = stats_component.FindStat(StatEnum.PoisonDurationMultiplier);

        // The PlayerBase check looks at this same GameObject, so a player's poison scales its
        // primary attack damage rather than the general damage stat.
        if (this.GetComponent<PlayerBase>() == null)
        {
            damageStat = stats_component.FindStat(StatEnum.Damage);
        }
        else
        {
            damageStat = stats_component.FindStat(StatEnum.PrimaryAttackDamage);
        }
    }

    /// <summary>
    /// Single-receiver form of the list overload below; the stats argument plays no part in
    /// unregistering.
    /// </summary>
    public void OnReleaseUnregister(EffectReceiver effect_receiver, StatComponent stats_component)
    {
        List<EffectReceiver> effect_receivers = new List<EffectReceiver>();
        effect_receivers.Add(effect_receiver);

        OnReleaseUnregister(effect_receivers, stats_component);
    }

    public void OnReleaseUnregister(List<EffectReceiver> effect_receivers, StatComponent stats_component)
    {
        for (int i = 0; i < effect_receivers.Count; i++)
        {
            effect_receivers[i].UnregisterEffectHandler(EffectEnum.Poison, this);
        }
    }

    public void HandleEffectEnd(IEffect effect)
    {
       // Undoes the AddModifier in HandleEffectStart by passing the effect's damage multiplier
       // again.
       damageStat.pModification.RemoveModifier((effect as PoisonEffect).GetDamageMultiplier());
    }

    public void HandleEffectStart(IEffect effect)
    {
        // The duration is multiplied once at start and written back into the effect; e.g. a stored
        // duration of 3 with a multiplier of 2 becomes 6.
        damageStat.pModification.AddModifier((effect as PoisonEffect).GetDamageMultiplier());
        (effect as PoisonEffect).SetDuration((effect as PoisonEffect).GetDuration() * GetDurationMultiplier());
    }

    public void HandleEffectUpdate(IEffect effect)
    {
        
    }

    public void EffectCanceled(IEffect effect)
    {
         
    }
}
