/*
 * Builds effect adapter delegates that turn an effect asset into a concrete effect, filling each
 * type's parameters from optional dynamic data. The adapter branches on the type the asset reports
 * and casts the asset to the matching class. Missing data gives zero or default values. The second
 * overload wraps plain arguments into the three data objects.
 */
using System;
using Valrarel.Data;
using Priterix.Effect;
using UnityEngine;

namespace Priterix.Utilities
{
    static public class EffectUtility
    {
        static public EffectAdapterDelegate CommonEffectAdapter(DamageEffectDynamicData damage_dynamic_data = null
                                                                , PushEffectDynamicData push_dynamic_data = null
                                                                , HaltEffectDynamicData halt_dynamic_data = null)
        {
            // Nothing runs until the returned delegate is invoked, so an unsupported effect type
            // throws NotSupportedException only then; the captured data objects are reused on
            // every call.
            return (EffectAssetBase effect_asset, EffectReceiver effect_reciever) =>
            {
                EffectEnum enumeration = effect_asset.GetEffectType();
                if (enumeration == EffectEnum.Damage)
                {
                    IDamageOwner damage_owner = null;
                    DamageDoneDelegate on_damage_done = null;
                    float damage_amount = 0f;
                    Vector2 direction = Vector2.zero;
                    bool is_critical = false;
                    float critical_factor = 0f;
                    float owner_ignore_duration = 0f;
                    int owner_id = -1;

                    // Without damage data the effect gets a null owner, zero damage and owner id
                    // -1.
                    if (damage_dynamic_data != null)
                    {
                        damage_owner = damage_dynamic_data.pDamageOwner;
                        on_damage_done = damage_dynamic_data.pOnDamageDone;

                        IStat damage_stat = damage_dynamic_data.pDamageStat;
                        damage_amount = damage_stat == null ? 0 : damage_stat.GetValue();
                        // Damage is drawn uniformly within 20% either side of the stat on each
                        // call, so a stat of 10 gives a value from 8 to 12; a null stat gives 0.
                        damage_amount = UnityEngine.Random.Range(damage_amount * 0.8f, damage_amount * 1.2f);

                        direction = damage_dynamic_data.pDirection;
                        is_critical = damage_dynamic_data.pIsCritical;
                        critical_factor = damage_dynamic_data.pCriticalFactor;
                        owner_ignore_duration = damage_dynamic_data.pOwnerIgnoreDuration;
                        owner_id = damage_dynamic_data.pOwnerID;
                    }

                    // The cast expects an asset that reports Damage to be a DamageEffectAsset;
                    // each branch below expects the same for its own type.
                    DamageEffectAsset damage_asset = effect_asset as DamageEffectAsset;

                    return damage_asset.CreateEffect(damage_owner
                                                     , damage_amount
                                                     , on_damage_done
                                                     , direction
                                                     , owner_ignore_duration
                                                     , owner_id
                                                     , is_critical
                                                     , critical_factor);
                }
                else if (enumeration == EffectEnum.Push)
                {
                    Vector2 direction = Vector2.zero;
                    float speed = 0;

                    // With no push data the push has zero direction and zero speed.
                    if (push_dynamic_data != null)
                    {
                        direction = push_dynamic_data.pDirection;
                        speed = push_dynamic_data.pSpeed;
                    }

                    PushEffectAsset push_asset = effect_asset as PushEffectAsset;

                    return push_asset.CreateEffect(direction, speed);
                }
                else if (enumeration == EffectEnum.ModifyStat)
                {
                    // ModifyStat, Slow and Poison take no dynamic data.
                    StatModifierEffectAsset modifier_asset = effect_asset as StatModifierEffectAsset;
                    return modifier_asset.CreateEffect();
                }
                else if (enumeration == EffectEnum.Halt)
                {
                    HaltEffectAsset halt_asset = effect_asset as HaltEffectAsset;
                    // The halt duration falls back to 0 when there is no halt data or its stat is
                    // null.
                    IStat duration_stat = halt_dynamic_data == null ? null : halt_dynamic_data.pDurationStat;
                    return halt_asset.CreateEffect(duration_stat == null ? 0f : duration_stat.GetValue());
                }
                else if (enumeration == EffectEnum.Slow)
                {
                    SlowEffectAsset slow_asset = effect_asset as SlowEffectAsset;
                    return slow_asset.CreateEffect();
                }
                else if (enumeration == EffectEnum.Poison)
                {
                    PoisonEffectAsset poison_asset = effect_asset as PoisonEffectAsset;
                    return poison_asset.CreateEffect();
                }


                throw new NotSupportedException();
            };
        }

        static public EffectAdapterDelegate CommonEffectAdapter(IDamageOwner damage_owner, DamageDoneDelegate on_damage_done = null
                                                                , IStat damage_stat = null, Vector2 direction = default(Vector2), float push_speed = 0f, IStat halt_duration_stat = null)
        {
            // Damage is never critical here and its critical factor is 0. One direction feeds both
            // damage and push, so both effects from this adapter point the same way.
            return CommonEffectAdapter(new DamageEffectDynamicData(damage_owner, damage_stat, on_damage_done, direction, false, 0f)
                                   , new PushEffectDynamicData(direction, push_speed)
                                   , new HaltEffectDynamicData(halt_duration_stat));
        }
    }
}
