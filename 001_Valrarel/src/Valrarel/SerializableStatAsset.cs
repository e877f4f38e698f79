/*
 * Stat asset with a designer default and a runtime override. During play, once SetValue or
 * AddValue has run, the stored altered value replaces the default node's value, and ResetValue
 * returns to the default. The override fields are marked MementoField, and each change raises
 * invalidation so dependents recompute.
 */
using UnityEngine;
using Valrarel;

namespace Valrarel
{
    namespace Data
    {
        public class SerializableStatAsset : StatAssetBase
        {
            [MementoField]
            private bool is_altered_;
            [MementoField]
            private float altered_value_;

            [SerializeField]
            private StatNodeReference default_value_;

            public bool pIsAltered { get { return this.is_altered_;} }
            public float pAlteredValue { get { return this.altered_value_; } }

            public void ResetValue()
            {
                this.is_altered_ = false;
                this.altered_value_ = 0f;

                this.RaiseOnStatValueInvalidate();
            }
            public void SetValue(float value)
            {
                this.is_altered_ = true;
                this.altered_value_ = value;

                this.RaiseOnStatValueInvalidate();
            }
            public void AddValue(float modification_value)
            {
                // GetValue already includes this asset's modifiers, so they are baked into the
                // altered value and applied again: default 10 with an additive +5 reads 15,
                // AddValue(2) stores 17, and the next GetValue returns 22.
                this.altered_value_ = this.GetValue() + modification_value;
                this.is_altered_ = true;

                this.RaiseOnStatValueInvalidate();
            }

            public override float CalculateValue()
            {
                // Outside play mode the override is ignored, so the editor always shows the
                // default.
                if (Application.isPlaying)
                {
                    if (this.is_altered_)
                    {
                        return this.altered_value_;
                    }
                    else
                    {
                        return this.default_value_.GetValue();
                    }
                }
                else
                {
                    return this.default_value_.GetValue();
                }
            }

            public override void InitializeInvalidateCallbacks()
            {
                this.default_value_.InitializeInvalidateCallBacks();
                this.default_value_.UnregisterOnInvalidateCallBack(this.CommonStatInvalidateCallback);
                // call_now true runs the handler at once, which raises invalidation only in play
                // mode.
                this.default_value_.RegisterOnInvalidateCallback(this.CommonStatInvalidateCallback, true);
            }
            public override void RemoveInvalidateCallbacks()
            {
                this.default_value_.RemoveInvalidateCallbacks();
                this.default_value_.UnregisterOnInvalidateCallBack(this.CommonStatInvalidateCallback);
            }
        }
    }
}
