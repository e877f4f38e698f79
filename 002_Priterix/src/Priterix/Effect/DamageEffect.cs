/*
 * Describes a single hit or damage-over-time tick: it holds the owner, damage type and range,
 * amount, direction, critical data, cancel power, shield and roll flags, and an owner-ignore
 * window with an owner id, and exposes them through getters. The three shorter constructors all
 * forward to the full fifteen-argument one and fill in defaults for the values they omit. A
 * duration above zero marks the effect as damage over time. SetDamageValue is the only setter, so
 * the amount is the one value callers can adjust after construction. Clone rebuilds an equal
 * effect, and RaiseOnDamageDone hands this instance back to the stored callback.
 */
using System.Text;
using UnityEngine;
using System;

namespace Priterix.Effect
{
    [Serializable]
    public class DamageEffect : Valrarel.IValrarelClonable<IEffect>, Valrarel.IValrarelClonable, IRollCanCancelEffect, IShieldCanCancelEffect, IEffect
    {
        // ------------------------------------------------ 
        // Main Fields
        // ------------------------------------------------

        [SerializeField]
        private float duration_;
        /// <summary>
        /// Set to -1 by the constructors that take no timing arguments, so negative means no
        /// stepping was specified.
        /// </summary>
        [SerializeField]
        private float step_time_;
        [SerializeField]
        private DamageDoneDelegate on_damage_done_;
        [SerializeField]
        private IDamageOwner damage_owner_;
        [SerializeField]
        private DamageTypesEnum damage_type_;
        [SerializeField]
        private DamageRangeEnum damage_range_;
        [SerializeField]
        private float damage_value_;
        [SerializeField]
        private Vector2 direction_ = Vector2.zero;
        [SerializeField]
        private bool is_critical_;
        /// <summary>
        /// The 1.0f initializer is always overwritten, because every constructor chain ends in the
        /// full constructor, which assigns the critical_factor argument.
        /// </summary>
        [SerializeField]
        private float critical_factor_ = 1.0f;
        [SerializeField]
        private int attack_cancel_power_;
        [SerializeField]
        private bool is_shield_ignorable_;
        [SerializeField]
        private bool is_roll_ignorable_;
        /// <summary>
        /// Zero when a constructor without owner-ignore arguments is used; together with owner_id_
        /// it lets a receiver skip hits tied to this owner for a time.
        /// </summary>
        [SerializeField]
        private float owner_ignore_duration_;
        /// <summary>
        /// -1 is the value the shorter constructors pass when no owner id is given.
        /// </summary>
        [SerializeField]
        private int owner_id_;

        public DamageEffect(IDamageOwner damage_owner,
                            DamageTypesEnum damage_type,
                            float damage_value,
                            DamageDoneDelegate on_damage_done,
                            Vector2 direction,
                            float duration,
                            float step_time,
                            bool is_critical,
                            float critical_factor,
                            int attack_power,
                            bool is_shield_ignorable,
                            bool is_roll_ignorable,
                            DamageRangeEnum damage_range,
                            float owner_ignore_duration,
                            int owner_id)
        {
            this.damage_owner_ = damage_owner;
            this.duration_ = duration;
            this.step_time_ = step_time;
            this.on_damage_done_ = on_damage_done;
            this.damage_type_ = damage_type;
            this.damage_value_ = damage_value;
            this.direction_ = direction;

            this.is_critical_ = is_critical;
            this.critical_factor_ = critical_factor;

            this.attack_cancel_power_ = attack_power;

            this.is_shield_ignorable_ = is_shield_ignorable;
            this.is_roll_ignorable_ = is_roll_ignorable;

            this.damage_range_ = damage_range;

            this.owner_ignore_duration_ = owner_ignore_duration;
            this.owner_id_ = owner_id;

            // A null owner is allowed and only logs a warning. GetShortDescription prints "?" for
            // it, but GetOwner returns null, so callers must check.
            if (this.damage_owner_ == null)
            {
                Debug.LogWarning("Damage owner is null!");
            }
        }

        /// <summary>
        /// Keeps the given duration and step time but turns off the owner-ignore window by passing
        /// 0.0f and -1.
        /// </summary>
        public DamageEffect(IDamageOwner damage_owner,
                            DamageTypesEnum damage_type,
                            float damage_value,
                            DamageDoneDelegate on_damage_done,
                            Vector2 direction,
                            float duration,
                            float step_time,
                            bool is_critical,
                            float critical_factor,
                            int attack_power,
                            bool is_shield_ignorable,
                            bool is_roll_ignorable,
                            DamageRangeEnum damage_range)
            : this(damage_owner,
                    damage_type,
                    damage_value,
                    on_damage_done,
                    direction,
                    duration,
                    step_time,
                    is_critical,
                    critical_factor,
                    attack_power,
                    is_shield_ignorable,
                    is_roll_ignorable,
                    damage_range,
                    0.0f,
                    -1) { }

        /// <summary>
        /// Builds an instant hit: duration 0.0f makes GetIsDOT false and step time -1.0f, while the
        /// owner-ignore window and owner id are kept.
        /// </summary>
        public DamageEffect(IDamageOwner damage_owner,
                    DamageTypesEnum damage_type,
                    float damage_value,
                    DamageDoneDelegate on_damage_done,
                    Vector2 direction,
                    bool is_critical,
                    float critical_factor,
                    int attack_power,
                    bool is_shield_ignorable,
                    bool is_roll_ignorable,
                    DamageRangeEnum damage_range,
                                    float owner_ignore_duration,
                                    int owner_id)
            : this(damage_owner,
                    damage_type,
                    damage_value,
                    on_damage_done,
                    direction,
                    0.0f,
                    -1.0f,
                    is_critical,
                    critical_factor,
                    attack_power,
                    is_shield_ignorable,
                    is_roll_ignorable,
                    damage_range,
                    owner_ignore_duration, 
                    owner_id)
        { }

        /// <summary>
        /// Builds the most basic effect: an instant hit (duration 0, step -1) with no owner-ignore
        /// window (0.0f) and owner id -1.
        /// </summary>
        public DamageEffect(IDamageOwner damage_owner,
            DamageTypesEnum damage_type,
            float damage_value,
            DamageDoneDelegate on_damage_done,
            Vector2 direction,
            bool is_critical,
            float critical_factor,
            int attack_power,
            bool is_shield_ignorable,
            bool is_roll_ignorable,
            DamageRangeEnum damage_range)
            : this(damage_owner,
                damage_type,
                damage_value,
                on_damage_done,
                direction,
                0.0f,
                -1.0f,
                is_critical,
                critical_factor,
                attack_power,
                is_shield_ignorable,
                is_roll_ignorable,
                damage_range,
                0.0f,
                -1)
        { }

        // ------------------------------------------------
        // Overrided Methods
        // ------------------------------------------------

        public EffectEnum GetEffectType()
        {
            return EffectEnum.Damage;
        }

        public float GetDuration()
        {
            return this.duration_;
        }

        public bool GetIsDOT()
        {
            // Only a strictly positive duration counts as damage over time: a duration of 3
            // returns true, while 0 or any negative value returns false.
            return this.GetDuration() > 0.0f;
        }

        public float GetStepTime()
        {
            return this.step_time_;
        }

        // ------------------------------------------------
        // Getters
        // ------------------------------------------------

        public void RaiseOnDamageDone(MonoBehaviour damaged_component, float applied_damage, bool is_dead)
        {
            // The callback is optional. With a null delegate nothing is raised. When one is set,
            // it receives this same instance, so it sees any value written through SetDamageValue.
            if(on_damage_done_ != null)
            {
                on_damage_done_.Invoke(damaged_component, this, applied_damage, is_dead);
            }
        }

        public IDamageOwner GetOwner()
        {
            return this.damage_owner_;
        }

        public DamageTypesEnum GetDamageType()
        {
            return this.damage_type_;
        }

        public DamageRangeEnum GetDamageRange()
        {
            return this.damage_range_;
        }

        public float GetDamageValue()
        {
            return this.damage_value_;
        }

        /// <summary>
        /// Changes the amount in place on this instance. Clones made earlier keep the old value,
        /// and clones made later copy the new one.
        /// </summary>
        public void SetDamageValue(float value)
        {
            this.damage_value_ = value;
        }

        public Vector2 GetDirection()
        {
            return this.direction_;
        }

        public bool GetIsCritical()
        {
            return this.is_critical_;
        }

        public float GetCriticalFactor()
        {
            return this.critical_factor_;
        }

        public int GetAttackCancelPower()
        {
            return this.attack_cancel_power_;
        }

        /// <summary>
        /// Returns the is_shield_ignorable constructor flag unchanged.
        /// </summary>
        public bool CanShieldCancelEffect()
        {
            return this.is_shield_ignorable_;
        }

        /// <summary>
        /// Returns the is_roll_ignorable constructor flag unchanged.
        /// </summary>
        public bool CanRollCancelEffect()
        {
            return this.is_roll_ignorable_;
        }

        public float GetOwnerIgnoreDuration()
        {
            return this.owner_ignore_duration_;
        }

        public int GetOwnerID()
        {
            return this.owner_id_;
        }

        // ------------------------------------------------
        // Clonable Methods
        // ------------------------------------------------

        // Valrarel.IValrarelClonable<IEffect>
        public IEffect Clone()
        {
            // Passes every field, including duration, step time and owner-ignore data, through the
            // full constructor so no defaults are applied again. The owner and the callback
            // delegate are passed as the same references, so the clone shares them. A null owner
            // logs the constructor warning again.
            var clone = new DamageEffect(this.damage_owner_,
                                        this.damage_type_,
                                        this.damage_value_,
                                        this.on_damage_done_,
                                        this.direction_,
                                        this.duration_,
                                        this.step_time_,
                                        this.is_critical_,
                                        this.critical_factor_,
                                        this.attack_cancel_power_,
                                        this.is_shield_ignorable_,
                                        this.is_roll_ignorable_,
                                        this.damage_range_,
                                        this.owner_ignore_duration_,
                                        this.owner_id_);

            return clone;
        }

        // Valrarel.IValrarelClonable
        public object ObjectClone()
        {
            // Gives the non-generic clone interface the same result as Clone, returned as object.
            return this.Clone();
        }

        // ------------------------------------------------  
        // Debug
        // ------------------------------------------------

        public string GetShortDescription()
        {
            // Builds a compact debug tag. For example, an instant hit of 12 gives "Damage[d:0|
            // t:<type>| v:12| c:<owner type>]", and a null owner shows "c:?".
            StringBuilder sb = new StringBuilder();

            sb.Append("Damage[");
            sb.Append("d:");
            sb.Append(this.duration_);
            sb.Append("| t:");
            sb.Append(this.damage_type_);
            sb.Append("| v:");
            sb.Append(this.damage_value_);
            sb.Append("| c:");
            // The null check avoids calling GetOwnerType on a missing owner, since the
            // constructors allow a null owner.
            sb.Append(this.damage_owner_ == null ? "?" : this.damage_owner_.GetOwnerType().ToString());
            sb.Append("]");

            return sb.ToString();
        }
    }
}
