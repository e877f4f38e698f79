/*
 * Modifier handling for stats. A handler keeps a list of modifiers and turns a base value into a
 * final one in four passes by type: additive, multiplying, minimum clamp and maximum clamp, so the
 * clamps always act last. Evaluation also drops from the list any modifier flagged to go with its
 * owner whose owner is gone or inactive in play mode. A non-free ID makes a modifier exclusive:
 * only the first one met with that ID takes effect.
 */
using System.Collections.Generic;
using UnityEngine;
using Valrarel;
using Valrarel.Utilities;
using System.Text;
using System;

namespace Valrarel
{
    namespace Data
    {
        /// <summary>
        /// Owns the modifier list and notifies listeners through OnChanged when callers add or
        /// remove modifiers.
        /// </summary>
        [Serializable]
        public class StatModificationHandler
        {
            public StatModificationHandler()
            {
                this.modifiers_ = new List<StatModifier>();
            }
            public event StatModificationHandlerDelegate OnChanged;

            public List<StatModifier> pModifiers { get { return this.modifiers_; } }
            public bool pHaveModifier { get { return this.modifiers_.Count > 0; } }

            [SerializeField]
            private List<StatModifier> modifiers_;

            private void RaiseOnChanged()
            {
                if (this.OnChanged != null)
                {
                    this.OnChanged(this);
                }
            }

            public void AddModifier(StatModifier modifier)
            {
                this.modifiers_.Add(modifier);
                this.RaiseOnChanged();
            }
            public void RemoveModifier(StatModifier modifier)
            {
                // OnChanged fires even when the modifier was not in the list.
                this.modifiers_.Remove(modifier);
                this.RaiseOnChanged();
            }
            public void RemoveAllModifiers()
            {
                this.modifiers_.Clear();
                this.RaiseOnChanged();
            }

            private void AppendModifiersOfTypeLog(StringBuilder description, ref bool have_text, StatModifierType modifier_type)
            {
                // Counts with FindAll without checking validity, so modifiers awaiting removal are
                // included.
                int modifiers_count = this.modifiers_.FindAll((StatModifier modifier) => modifier.pType == modifier_type).Count;
                
                if (modifiers_count > 0)
                {
                    if (have_text)
                    {
                        description.Append(" - ");
                    }

                    description.Append(modifiers_count);
                    description.Append(" ");
                    description.Append(modifier_type);
                    description.Append(" modifier");

                    if (modifiers_count > 1)
                    {
                        description.Append('s');
                    }

                    have_text = true;
                }
            }

            /// <summary>
            /// Runs one pass for one modifier type. ids is shared across all four passes, so an ID
            /// used in an earlier pass blocks later modifiers with that ID of any type. The list is
            /// created lazily and stays null while every modifier has the free ID.
            /// </summary>
            private float ApplyModifiers(float base_value, StatModifierType type, ref List<int> ids)
            {
                for (int i = 0; i < this.modifiers_.Count; i ++)
                {
                    StatModifier stat_modifier = this.modifiers_[i];

                    if (stat_modifier.pType == type)
                    {
                        if (!stat_modifier.GetIsValid())
                        {
                            // Removing in place and stepping i back revisits the element that
                            // shifted into this slot. This removal does not raise OnChanged.
                            this.modifiers_.RemoveAt(i);
                            i --;
                            continue;
                        }

                        if (stat_modifier.pID != StatModifier.kFreeID)
                        {
                            // On the first ID seen, allocate the list, sized to the modifier count
                            // as an upper bound.
                            if (ids == null)
                            {
                                List<int> new_ids = new List<int>(this.modifiers_.Count);
                                new_ids.Add(stat_modifier.pID);
                                ids = new_ids;
                            }
                            else
                            {
                                if (ids.Contains(stat_modifier.pID))
                                {
                                    continue;
                                }

                                ids.Add(stat_modifier.pID);
                            }
                        }

                        base_value = stat_modifier.Modify(base_value);
                    }
                }

                return base_value;
            }

            /// <summary>
            /// Example: base 10 with additive +5, multiplying ×2 (ID 7), multiplying ×3 (ID 7) and
            /// max clamp 25 gives 15, then 30 with the second ID 7 skipped, then 25.
            /// </summary>
            public float ModifyValue(float base_value)
            {
                float final_value = base_value;
                List<int> used_ids = null;

                final_value = this.ApplyModifiers(final_value, StatModifierType.Additive, ref used_ids);
                final_value = this.ApplyModifiers(final_value, StatModifierType.Multiplying, ref used_ids);
                final_value = this.ApplyModifiers(final_value, StatModifierType.MinClamp, ref used_ids);
                final_value = this.ApplyModifiers(final_value, StatModifierType.MaxClamp, ref used_ids);

                return final_value;
            }
            /// <summary>
            /// Counts the modifiers of each type in pass order, e.g. "2 Additive modifiers - 1
            /// MaxClamp modifier", or gives "No modifiers!" when the list is empty.
            /// </summary>
            public string GetDescription()
            {
                StringBuilder description = new StringBuilder();

                bool have_text = false;
                this.AppendModifiersOfTypeLog(description, ref have_text, StatModifierType.Additive);
                this.AppendModifiersOfTypeLog(description, ref have_text, StatModifierType.Multiplying);
                this.AppendModifiersOfTypeLog(description, ref have_text, StatModifierType.MinClamp);
                this.AppendModifiersOfTypeLog(description, ref have_text, StatModifierType.MaxClamp);

                if (!have_text)
                {
                    description.Append("No modifiers!");
                }

                return description.ToString();
            }
        }
        /// <summary>
        /// One modifier: a type, a value, an optional exclusive ID and an optional owner GameObject
        /// that limits its lifetime in play mode.
        /// </summary>
        [Serializable]
        public class StatModifier : IValrarelClonable, IValrarelClonable<StatModifier>
        {
            public const int kFreeID = -1;

            public StatModifier(GameObject owner, StatModifierType type, float value, int id = kFreeID)
            {
                this.owner_ = owner;
                // The modifier is bound to its owner only when an owner is given; the type-only
                // constructor passes null and so creates a modifier that stays valid.
                this.remove_on_owner_disable_ = owner != null;

                this.type_ = type;
                this.value_ = value;
                this.id_ = id;
            }
            public StatModifier(StatModifierType type, float value, int id = kFreeID) :
                this(null, type, value, id)
            {

            }
            public StatModifier()
            {
                // With no owner, this flag makes GetIsValid return false during play until pOwner
                // is set or the flag is cleared.
                this.remove_on_owner_disable_ = true;
                this.id_ = kFreeID;
            }

            [SerializeField]
            private StatModifierType type_;
            [SerializeField]
            private int id_;
            [SerializeField]
            private float value_;
            [SerializeField]
            private bool remove_on_owner_disable_;
            [SerializeField]
            private GameObject owner_;

            public StatModifierType pType { get { return this.type_; } set { this.type_ = value; } }
            public int pID { get { return this.id_; } set { this.id_ = value; } }
            public float pValue { get { return this.value_; } set { this.value_ = value; } }
            public bool pRemoveOnOwnerDisable { get { return this.remove_on_owner_disable_; } set { this.remove_on_owner_disable_ = value; } }
            public GameObject pOwner { get { return this.owner_; } set { this.owner_ = value; } }

            public bool GetIsValid()
            {
                if (Application.isPlaying)
                {
                    if (this.remove_on_owner_disable_)
                    {
                        // Unity's null comparison also treats a destroyed GameObject as null, so
                        // destroyed owners and inactive owners both invalidate the modifier.
                        if (this.owner_ == null || !this.owner_.activeInHierarchy)
                        {
                            return false;
                        }
                    }

                    return true;
                }
                // In the editor every modifier counts as valid, so nothing is pruned outside play.
                return true;
            }
            public float Modify(float base_value)
            {
                switch (this.type_)
                {
                    case StatModifierType.Additive:
                        return base_value + this.value_;
                    case StatModifierType.Multiplying:
                        return base_value * this.value_;
                    case StatModifierType.MinClamp:
                        // MinClamp raises the value to at least value_ and MaxClamp caps it at
                        // value_: with value_ 0, MinClamp turns -3 into 0.
                        return Mathf.Max(base_value, this.value_);
                    case StatModifierType.MaxClamp:
                        return Mathf.Min(base_value, this.value_);
                    default:
                        throw new System.NotImplementedException();
                }
            }
            public StatModifier Clone()
            {
                StatModifier clone = new StatModifier(this.owner_, this.type_, this.value_, this.id_);
                // Copied explicitly because the constructor derives this flag from whether an
                // owner exists. The clone shares the same owner GameObject reference.
                clone.remove_on_owner_disable_ = this.remove_on_owner_disable_;

                return clone;
            }
            public override string ToString()
            {
                StringBuilder new_description = new StringBuilder();

                new_description.Append("StatModifier[");
                new_description.Append(this.type_);
                new_description.Append(", ");
                // Produces text such as StatModifier[Additive, 5].
                new_description.Append(this.value_);
                new_description.Append("]");

                return new_description.ToString();
            }

            public object ObjectClone()
            {
                return this.Clone();
            }
        }
    }
}
