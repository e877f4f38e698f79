/*
 * Plain serializable stat, not a Unity asset, that computes its value through a subclass's
 * CalculateValue and the modifier handler on every GetValue, without caching. Subclasses call
 * InitializeStat to relay modifier changes, and these fire only in play mode.
 */
using UnityEngine;
using System;

namespace Valrarel
{
    namespace Data
    {
        [Serializable]
        public abstract class StatBase : IStat
        {
            public abstract float CalculateValue();

            public event StatDelegate OnStatValueInvalidate;

            public StatModificationHandler pModification { get { return this.modification_; } }

            [SerializeField]
            private StatModificationHandler modification_;

            protected void InitializeStat()
            {
                // Each call adds one more subscription, so it should run once per instance. The
                // next line also drops every existing subscriber of OnStatValueInvalidate.
                this.modification_.OnChanged += this.Modifier__OnChanged;

                this.OnStatValueInvalidate = null;
            }
            private void Modifier__OnChanged(StatModificationHandler stat_modifier)
            {
                if (Application.isPlaying)
                {
                    this.RaiseOnStatValueInvalidate();
                }
            }
            protected void RaiseOnStatValueInvalidate()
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

            /// <summary>
            /// Example: CalculateValue 8 with a multiplying ×2 modifier gives 16. A null
            /// modification_ throws.
            /// </summary>
            public float GetValue()
            {
                return this.modification_.ModifyValue(this.CalculateValue());
            }
        }
    }
}
