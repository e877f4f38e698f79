/*
 * Entry that takes a stat node's value and applies its own modifier handler on top. Once
 * InitializeInvalidateCallbacks has wired them, changes from the node or from the modifiers are
 * forwarded through OnStatValueInvalidate, in play mode and outside it alike.
 */
using UnityEngine;
using System;

namespace Valrarel
{
    namespace Data
    {
        [Serializable]
        public class StatComponentEntry : IStat
        {
            public StatComponentEntry(StatNodeReference stat_node_reference)
            {
                this.modification_ = new StatModificationHandler();
                this.stat_node_reference_ = stat_node_reference;
            }
            /// <summary>
            /// The default constructor supplies an empty node reference, so the field is not null
            /// after construction.
            /// </summary>
            public StatComponentEntry() : this(new StatNodeReference()) { }

            public event StatDelegate OnStatValueInvalidate;

            public StatModificationHandler pModification { get { return this.modification_; } }
            public StatNodeReference pStatNodeReference { get { return this.stat_node_reference_; } }

            [SerializeField]
            private StatModificationHandler modification_;
            [SerializeField]
            private StatNodeReference stat_node_reference_;

            public void InitializeInvalidateCallbacks()
            {
                // Uses += without a prior -=, so each call adds another subscription to both
                // sources; run it once per entry. call_now is false, so wiring raises nothing.
                this.modification_.OnChanged += this.Modification__OnChanged;
                this.stat_node_reference_.InitializeInvalidateCallBacks();
                this.stat_node_reference_.RegisterOnInvalidateCallback(this.StatNodeReference_OnInvalidate, false);
            }

            private void StatNodeReference_OnInvalidate(IStat stat)
            {
                this.RaiseOnStatValueInvalidate();
            }

            private void Modification__OnChanged(StatModificationHandler stat_modifier)
            {
                this.RaiseOnStatValueInvalidate();
            }
            private void RaiseOnStatValueInvalidate()
            {
                if (this.OnStatValueInvalidate != null)
                {
                    this.OnStatValueInvalidate(this);
                }
            }

            public void RegisterOnInvalidateCallback(StatDelegate on_invalidate_method, bool call_now)
            {
                this.OnStatValueInvalidate += on_invalidate_method;

                if (call_now)
                {
                    on_invalidate_method(this);
                }
            }
            public void UnregisterOnInvalidateCallBack(StatDelegate on_invalidate_method)
            {
                this.OnStatValueInvalidate -= on_invalidate_method;
            }

            public float GetValue()
            {
                // Example: a node value of 4 with an additive +1 modifier gives 5.
                return this.modification_.ModifyValue(this.stat_node_reference_.GetValue());
            }
        }
    }
}
