/*
 * Base for stat assets: subclasses supply CalculateValue and wire themselves to their input stats,
 * while this class applies the asset's modifier handler and relays invalidations. OnEnable
 * rebuilds every subscription by removing and then reinitializing it, so dependents hear about
 * changes to inputs or modifiers through OnStatValueInvalidate. These relays fire only in play
 * mode, and loading a memento also raises invalidation so readers pick up the restored fields.
 */
using UnityEngine;
using Valrarel;
using Valrarel.Utilities;

namespace Valrarel
{
    namespace Data
    {
        public abstract class StatAssetBase : ScriptableObject, IDataMementoCallbackReciever, IStat
        {
            public abstract float CalculateValue();
            public abstract void InitializeInvalidateCallbacks();
            public abstract void RemoveInvalidateCallbacks();

            [SerializeField]
            private bool should_cache_ = true;

            public event StatDelegate OnStatValueInvalidate;

            public StatModificationHandler pModification { get { return this.modification_; } }
            public bool pIsLastValueValid { get { return false; } }

            [SerializeField]
            private StatModificationHandler modification_;
            private float last_value_;
            private bool is_last_value_valid_;

            private void OnEnable()
            {
                this.ResetInvalidateCallbacks();
            }
            protected void RaiseOnStatValueInvalidate()
            {
                this.is_last_value_valid_ = false;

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
                // Recomputes through CalculateValue and the modifiers when not playing or when
                // pIsLastValueValid is false, and that getter always returns false, so every call
                // recomputes. A null modification_ throws here.
                if (!Application.isPlaying || !this.pIsLastValueValid)
                {
                    this.last_value_ = this.modification_.ModifyValue(this.CalculateValue());
                    this.is_last_value_valid_ = true;
                }

                return this.last_value_;
            }
          
            private void ResetInvalidateCallbacks()
            {
                // A missing handler is logged rather than thrown, and the input wiring below still
                // runs.
                if (this.modification_ == null)
                {
                    Debug.LogError("Modification is null on '" + this.name + "'!", this);
                }
                // Reset
                else
                {
                    // Removing first keeps a single subscription across repeated OnEnable calls.
                    this.modification_.OnChanged -= this.Modifier__OnChanged;
                    this.modification_.OnChanged += this.Modifier__OnChanged;
                }

                // Removing before initializing keeps subclass subscriptions from stacking on each
                // enable.
                this.RemoveInvalidateCallbacks();
                this.InitializeInvalidateCallbacks();
            }
            private void Modifier__OnChanged(StatModificationHandler stat_modifier)
            {
                if (Application.isPlaying)
                {
                    this.RaiseOnStatValueInvalidate();
                }
            }
            protected void CommonStatInvalidateCallback(IStat stat)
            {
                // Outside play mode nothing is relayed.
                if (Application.isPlaying)
                {
                    this.RaiseOnStatValueInvalidate();
                }
            }

            public void MementoLoadFailed()
            {
            }

            public void MementoLoadDone(DataMementoBase memento)
            {
                // Tells dependents to re-read the value after a memento's fields are restored.
                this.RaiseOnStatValueInvalidate();
            }

            public void BeforeCreatingMemento()
            {

            }

            public void AfterMementoCreated(DataMementoBase memento)
            {

            }
        }
    }
}
