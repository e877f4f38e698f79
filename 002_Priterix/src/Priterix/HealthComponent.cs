/*
 * Tracks a character's health points against a maximum taken from stats, and handles damage for
 * one or more effect receivers. Initialize_OnCreated must run first: it resets state, reads the
 * armor, reduction, dodge, max-health and regeneration stats, and registers this component and the
 * CheckToApply filter on each receiver. A damage effect first passes CheckToApply, then
 * HandleEffectStart counts poison and fire, drops owners still inside their ignore window and
 * calls HandleDamage, which turns the value into a health loss and raises hit, dodge or die
 * events. Health changes made through the ChangePoint methods are clamped to zero and the maximum,
 * and Update regenerates health and expires owner ignore entries.
 */
using Valrarel;
using ZenraRen;
using Valrarel.Data;
using Valrarel.Events;
using Valrarel.Utilities;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Priterix.Effect;
using Priterix.Stat;

namespace Priterix
{
    [Serializable]
    public class HealthComponent : MonoBehaviour, IEffectHandler
    {
        /// <summary>
        /// Selects which clock supplies the delta time used for regeneration in Update.
        /// </summary>
        [SerializeField]
        TimeType time_type_;

        /// <summary>
        /// Passed back to the damage effect in RaiseOnDamageDone after each applied hit.
        /// </summary>
        MonoBehaviour m_ownerComponent;

        /// <summary>
        /// Owners whose repeat damage is ignored until their stored expiry time; cleared by
        /// Initialize_OnCreated and pruned every Update.
        /// </summary>
        List<OwnerIDDamageTime> ownerIDDamageTimeList;

        /// <summary>
        /// When false, CheckToApply rejects every damage effect, whatever its type.
        /// </summary>
        public bool pIsVulnerable { get; set; }

        bool m_physicalDamageEnabled;
        /// <summary>
        /// Minimum seconds of Time.unscaledTime2 between two accepted physical hits, compared
        /// against m_latestPhysicalDamageTime in CheckToApply.
        /// </summary>
        [SerializeField]
        float m_delayBetweenPhysicalDamages;
        /// <summary>
        /// Set in HandleDamage for every physical hit, dodged or not, so a dodge also starts the
        /// cooldown.
        /// </summary>
        float m_latestPhysicalDamageTime;

        bool m_poisonDamageEnabled;
        /// <summary>
        /// Poison effects between start and end; while above zero CheckToApply refuses a new poison
        /// effect, so poison does not stack.
        /// </summary>
        int m_activePoisonDamageCount;

        /// <summary>
        /// Same rule for fire, which, unlike poison and physical damage, has no enable flag.
        /// </summary>
        int m_activeFireDamageCount;

        /// <summary>
        /// Switched on by ChangePoint_Private for a positive change with VFX requested; nothing
        /// here switches it off.
        /// </summary>
        [SerializeField]
        GameObject healVFX;

        public void SetPhysicalDamageEnabled(bool value)
        {
            m_physicalDamageEnabled = value;
        }

        /// <summary>
        /// Turns physical damage off now and back on after the given seconds; overlapping calls
        /// each schedule a re-enable, so the one that finishes first wins, e.g. 5 s at t=0 and 1 s
        /// at t=1 re-enable at t=2.
        /// </summary>
        public void SetInvulnerableForDuration(float duration)
        {
            SetPhysicalDamageEnabled(false);
            StartCoroutine(DisableInvulnarablity(duration));
        }

        IEnumerator DisableInvulnarablity(float time)
        {
            yield return new WaitForSeconds(time);
            SetPhysicalDamageEnabled(true);
        }

        public void SetPoisonDamageEnabled(bool value)
        {
            m_poisonDamageEnabled = value;
        }
        
        /// <summary>
        /// Set true by both initializers and false by HandleDamage when health reaches zero; while
        /// false HandleDamage does nothing.
        /// </summary>
        [SerializeField]
        bool is_alive_;
        public bool pIsAlive { get { return is_alive_; } }
        

        HFSMComponent m_hfsmComponent;

        public event DamageNotificationDelegate OnHit;
        public event DodgeNotificationDelegate OnDodge;
        public event DamageNotificationDelegate OnDie;
        public event Action<HealthComponent> OnParametersChanged;
        public event HealDelegate OnHealed;
        public event Action OnHealthGlobeAcquired;

        /// <summary>
        /// These Raise helpers skip the call when no handler is subscribed.
        /// </summary>
        void RaiseOnHit(MonoBehaviour damagedComponent, DamageEffect damageEffect, float applyedDamagePoint)
        {
            if (OnHit != null)
            {
                OnHit(damagedComponent, damageEffect, applyedDamagePoint);
            }
        }

        void RaiseOnDodge(MonoBehaviour damagedComponent, DamageEffect damageEffect)
        {
            if (OnDodge != null)
            {
                OnDodge(damagedComponent, damageEffect);
            }
        }

        void RaiseOnDie(MonoBehaviour damagedComponent, DamageEffect damageEffect, float applyedDamagePoint)
        {
            if (OnDie != null)
            {
                OnDie(damagedComponent, damageEffect, applyedDamagePoint);
            }
        }

        void RaiseOnParametersChanged()
        {
            if (OnParametersChanged != null)
            {
                OnParametersChanged(this);
            }    
        }

        void RaiseOnHealed(float value)
        {
            if (OnHealed != null) { OnHealed(this, value); }
        }

        public void RaiseOnHealthGlobeAcquired()
        {
            if (OnHealthGlobeAcquired != null) { OnHealthGlobeAcquired(); }
        }

        /// <summary>
        /// Current health; can be fractional because regeneration and factor-based changes add
        /// non-integer amounts.
        /// </summary>
        [SerializeField]
        float m_point;
        public float pPoint { get { return m_point; } }

        /// <summary>
        /// Cached maximum, kept in step with the max-health stat by OnMaxHealthChanged and used for
        /// clamping and ratios.
        /// </summary>
        float m_maxHealthPoint;

        IStat max_health_stat_;
        IStat armor_stat_;
        IStat physical_damage_reduction_stat_;
        IStat dodge_chance_stat_;
        float regeneration_range_;
        IStat regeneration_per_second_;

        /// <summary>
        /// These stat getters return 0 when the stat is absent, and max health and armor are
        /// rounded up, e.g. 99.2 becomes 100.
        /// </summary>
        public int GetMaxHealthValue()
        {
            if(max_health_stat_ == null) { return 0; }
            return Mathf.CeilToInt(max_health_stat_.GetValue());
        }

        int GetArmorValue()
        {
            if(armor_stat_ == null) { return 0; }
            return Mathf.CeilToInt(armor_stat_.GetValue());
        }

        float GetPhysicalDamageReductionValue()
        {
            if(physical_damage_reduction_stat_ == null) { return 0f; }
            return physical_damage_reduction_stat_.GetValue();
        }

        float GetDodgeChanceValue()
        {
            if(dodge_chance_stat_ == null) { return 0f; }
            return dodge_chance_stat_.GetValue();
        }

        float GetRegenerationValue()
        {
            if(regeneration_per_second_ == null) { return 0f; }
            return regeneration_per_second_.GetValue();
        }

        public void Initialize_OnCreated(MonoBehaviour ownerComponent, StatComponent statComponent, EffectReceiver effect_receiver, HFSMComponent hfsm)
        {
            Initialize_OnCreated(ownerComponent, statComponent, new List<EffectReceiver> { effect_receiver }, hfsm);
        }
        /// <summary>
        /// Can be called again to reset the component. Without a stat component health and max are
        /// both 1 and every stat reads as 0; with one, the max-health stat is used directly, so it
        /// must be present.
        /// </summary>
        public void Initialize_OnCreated(MonoBehaviour ownerComponent, StatComponent statComponent, List<EffectReceiver> effect_receivers, HFSMComponent hfsm)
        {
            is_alive_ = true;

            // Reuses the list on repeat initialization so old ignore entries do not carry over.
            if (ownerIDDamageTimeList == null)
                ownerIDDamageTimeList = new List<OwnerIDDamageTime>();
            else
                ownerIDDamageTimeList.Clear();

            m_ownerComponent = ownerComponent;

            pIsVulnerable = true;
            m_physicalDamageEnabled = true;
            m_latestPhysicalDamageTime = 0f;
            m_poisonDamageEnabled = true;
            m_activePoisonDamageCount = 0;
            m_activeFireDamageCount = 0;

            m_hfsmComponent = hfsm;

            if (statComponent != null)
            {
                armor_stat_ = statComponent.FindStat(StatEnum.Armor);
                physical_damage_reduction_stat_ = statComponent.FindStat(StatEnum.PhysicalDamageReduction);
                dodge_chance_stat_ = statComponent.FindStat(StatEnum.DodgeChance);

                max_health_stat_ = statComponent.FindStat(StatEnum.HealthMaximum);
                max_health_stat_.RegisterOnInvalidateCallback(OnMaxHealthChanged, false);

                regeneration_per_second_ = statComponent.FindStat(StatEnum.HealthRegeneration);

                // Starts at full health.
                m_point = GetMaxHealthValue();
                m_maxHealthPoint = GetMaxHealthValue();
            }
            else
            {
                m_point = 1f;
                m_maxHealthPoint = 1f;
            }

            regeneration_range_ = 1f;

            // Registers this component as the damage handler on every given receiver.
            for (int i = 0; i < effect_receivers.Count; ++i)
            {
                effect_receivers[i].RegisterEffectHandler(EffectEnum.Damage, this);
            }

            RaiseOnParametersChanged();

            // Registers CheckToApply as the apply condition for DamageEffect on each receiver.
            for (int i = 0; i < effect_receivers.Count; ++i)
            {
                effect_receivers[i].RegisterEffectApplyCondition(typeof(DamageEffect), CheckToApply);
            }
        }

        /// <summary>
        /// Non-damage effects always pass. Damage passes only while vulnerable, then per type:
        /// physical needs its flag on and the cooldown elapsed, e.g. delay 0.5 with the last hit at
        /// 10.0 rejects at 10.3 and accepts at 10.5; poison needs its flag on and no active poison;
        /// fire needs no active fire; any other type passes.
        /// </summary>
        public bool CheckToApply(IEffect effect)
        {
            if (effect.GetEffectType() == EffectEnum.Damage)
            {
                DamageEffect damageEffect = effect as DamageEffect;
                if (pIsVulnerable)
                {
                    switch (damageEffect.GetDamageType())
                    {
                        case DamageTypesEnum.Physical:
                            return m_physicalDamageEnabled && (Time.unscaledTime2 - m_latestPhysicalDamageTime >= m_delayBetweenPhysicalDamages);
                        case DamageTypesEnum.Poison:
                            return m_poisonDamageEnabled && m_activePoisonDamageCount == 0;
                        case DamageTypesEnum.Fire:
                            return m_activeFireDamageCount == 0;
                    }
                    return true;
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Revives and sets health to a fraction of the stat maximum, e.g. factor 0.5 with max 100
        /// gives 50; it writes m_point directly, so there is no clamping and no OnHealed.
        /// </summary>
        public void Initialize(float health_refill_factor)
        {
            is_alive_ = true;
            m_point = GetMaxHealthValue() * health_refill_factor;

            RaiseOnParametersChanged();
        }

        /// <summary>
        /// e.g. 30 of 120 gives 0.25.
        /// </summary>
        public float GetHealthRatio()
        {
            return m_point / (float)m_maxHealthPoint;
        }

        public bool IsPointEqualOrLess(int amount)
        {
            return m_point <= amount;
        }

        public void ChangePointByAmount(float amount)
        {
            ChangePoint_Private(amount, true);
        }

        public void ChangePointByAmountWithoutShowingVFX(float amount)
        {
            ChangePoint_Private(amount, false);
        }

        /// <summary>
        /// The factor is a fraction of the cached maximum, e.g. -0.1 with max 200 removes 20.
        /// </summary>
        public void ChangePointByFactor(float factor)
        {
            float changedAmount = factor * m_maxHealthPoint;

            ChangePoint_Private(changedAmount, true);
        }

        public void ChangePointByFactorWithoutShowingVFX(float factor)
        {
            float changedAmount = factor * m_maxHealthPoint;

            ChangePoint_Private(changedAmount, false);
        }

        /// <summary>
        /// Adds a whole maximum and lets the clamp cap the result at max.
        /// </summary>
        public void FillPointToMax()
        {
            ChangePoint_Private(m_maxHealthPoint, true);
        }

        /// <summary>
        /// Adds the amount, clamps to 0..max, raises OnHealed only for the part actually gained and
        /// always raises OnParametersChanged. Example: 90 of 100 plus 25 computes 115, clamps to
        /// 100 and reports 10 healed. The VFX check runs before clamping, so a heal at full health
        /// still shows it.
        /// </summary>
        void ChangePoint_Private(float amount, bool showVFX)
        {
            float computedAmount = m_point + amount;

            if(computedAmount != m_point && amount > 0 && healVFX != null && showVFX)
            {
                healVFX.SetActive(true);
            }
            
            computedAmount = Mathf.Max(0, computedAmount);
            computedAmount = Mathf.Min(m_maxHealthPoint, computedAmount);

            float healedAmount = computedAmount - m_point;

            m_point = computedAmount;
            if (healedAmount > 0f)
            {
                RaiseOnHealed(healedAmount);
            }
            RaiseOnParametersChanged();
        }

        /// <summary>
        /// A rise also heals by the same amount, e.g. max 100 to 120 with 50 health gives 70; a
        /// drop only lowers the cache and current health stays until the next change clamps it.
        /// </summary>
        void OnMaxHealthChanged(IStat stat)
        {
            if(GetMaxHealthValue() != m_maxHealthPoint)
            {
                float changedAmount = GetMaxHealthValue() - m_maxHealthPoint;

                m_maxHealthPoint = GetMaxHealthValue();

                if (changedAmount > 0f) { ChangePointByAmount(changedAmount); }
            }
        }

        /// <summary>
        /// Counters rise before the owner check, so an effect dropped by the ignore window stays
        /// counted until HandleEffectEnd lowers it.
        /// </summary>
        public void HandleEffectStart(IEffect effect)
        {
            DamageEffect damageEffect = effect as DamageEffect;
            switch (damageEffect.GetDamageType())
            {
                case DamageTypesEnum.Poison:
                    ++m_activePoisonDamageCount;
                    break;
                case DamageTypesEnum.Fire:
                    ++m_activeFireDamageCount;
                    break;
            }

            // With a non-zero ignore duration the first start from an owner id is applied and
            // later starts from the same id are dropped until Update expires the entry.
            if(damageEffect.GetOwnerIgnoreDuration() != 0f)
            {
                if (OwnerIDDamageTime.CheckOwnerID(ownerIDDamageTimeList, damageEffect.GetOwnerID())) { return; }
                ownerIDDamageTimeList.Add(new OwnerIDDamageTime(damageEffect.GetOwnerID(), Time.pWorld.pTime + damageEffect.GetOwnerIgnoreDuration()));
            }
            

            HandleDamage(damageEffect);
        }

        /// <summary>
        /// Each update tick applies the damage again through HandleDamage, without the owner ignore
        /// check.
        /// </summary>
        public void HandleEffectUpdate(IEffect effect)
        {
            DamageEffect heal = effect as DamageEffect;
            HandleDamage(heal);
        }

        public void HandleEffectEnd(IEffect effect)
        {
            DamageEffect heal = effect as DamageEffect;
            switch (heal.GetDamageType())
            {
                case DamageTypesEnum.Poison:
                    --m_activePoisonDamageCount;
                    break;
                case DamageTypesEnum.Fire:
                    --m_activeFireDamageCount;
                    break;
            }
        }

        public void EffectCanceled(IEffect effect)
        {

        }

        /// <summary>
        /// Converts the damage value to a health loss while alive. A critical hit multiplies it and
        /// rounds toward zero, e.g. -7 × 1.5 = -10.5 becomes -10. Physical damage can be dodged,
        /// ending with only OnDodge, else it is scaled by the reduction stat. Armor is added last
        /// and the loss stays at least 1: 15 damage, 0.2 reduction, 3 armor give -12, then -9; with
        /// 20 armor it becomes -1.
        /// </summary>
        void HandleDamage(DamageEffect damage)
        {
            if (is_alive_)
            {
                float healthChangeAmount = damage.GetDamageValue();

                if(healthChangeAmount < 0f)
                {
                    LogUtility.Log(LogUtility.GetGameObjectFullName(this.gameObject), "Damage value is negative!", LogTypeEnum.Error);
                }

                // A negative value is logged but still used, by its absolute value.
                healthChangeAmount = -Mathf.Abs(healthChangeAmount);

                if (damage.GetIsCritical())
                {
                    healthChangeAmount = Mathf.CeilToInt(damage.GetCriticalFactor() * healthChangeAmount);
                }

                switch (damage.GetDamageType())
                {
                    case DamageTypesEnum.Physical:
                        m_latestPhysicalDamageTime = Time.unscaledTime2;
                        if (UnityEngine.Random.Range(0f, 1f) < GetDodgeChanceValue())
                        {
                            RaiseOnDodge(this, damage);
                            return;
                        }

                        int d = Mathf.CeilToInt(healthChangeAmount * (1f - GetPhysicalDamageReductionValue()));
                        healthChangeAmount = Mathf.Min(-1, d);
                        break;
                }

                healthChangeAmount = Mathf.Min(-1, healthChangeAmount + GetArmorValue());

                ChangePointByAmount(healthChangeAmount);

                // Raised once, since is_alive_ false keeps later calls from getting here.
                if (IsPointEqualOrLess(0))
                {
                    is_alive_ = false;
                    RaiseOnDie(this, damage, healthChangeAmount);
                }
                else
                {
                    // Survivors also get an event carrying the damage pushed to m_hfsmComponent,
                    // when one was given.
                    if (m_hfsmComponent != null)
                    {
                        m_hfsmComponent.PushEvent(94, null, damage);
                    }
                    RaiseOnHit(this, damage, healthChangeAmount);
                }

                // Reports the applied negative amount, the owner component and whether this hit
                // killed back to the damage effect.
                damage.RaiseOnDamageDone(m_ownerComponent, healthChangeAmount, !is_alive_);
            }
        }

        /// <summary>
        /// Prunes expired owner entries, then adds regeneration per second times the frame delta of
        /// time_type_, e.g. 2 per second over 0.016 s adds 0.032, clamped like any other change and
        /// without heal VFX.
        /// </summary>
        void Update()
        {
            OwnerIDDamageTime.RemoveExpiredDamageTimes(ownerIDDamageTimeList);

            if(GetRegenerationValue() != 0f)
            {
                ChangePointByAmountWithoutShowingVFX(Time.GetTimeData(time_type_).pDeltaTime * GetRegenerationValue());
            }
        }
    }

    /// <summary>
    /// One owner id and the world time after which damage from it is accepted again.
    /// </summary>
    public class OwnerIDDamageTime
    {
        public int OwnerID;
        public float damageExpireTime;

        public OwnerIDDamageTime(int OwnerID_, float expire_time)
        {
            OwnerID = OwnerID_;
            damageExpireTime = expire_time;
        }

        public static bool CheckOwnerID(List<OwnerIDDamageTime> list, int OwnerID)
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].OwnerID == OwnerID) { return true; }
            }
            return false;
        }

        /// <summary>
        /// Walks backwards so RemoveAt does not shift unvisited entries; an entry expires once
        /// world time is strictly past its stored time.
        /// </summary>
        public static void RemoveExpiredDamageTimes(List<OwnerIDDamageTime> list)
        {
            for (int i = list.Count - 1; i >= 0; i--)
            {
                if(Time.pWorld.pTime > list[i].damageExpireTime)
                {
                    list.RemoveAt(i);
                }
            }
        }
    }
}
