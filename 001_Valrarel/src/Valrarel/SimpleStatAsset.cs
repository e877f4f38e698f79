/*
 * Stat asset that mirrors one stat node, passing its value through this asset's modifiers and
 * relaying the node's invalidations. Rewiring unregisters before registering, so repeated OnEnable
 * calls do not stack subscriptions. call_now true fires the handler once at wiring time.
 */
using UnityEngine;
using Valrarel;

namespace Valrarel
{
    namespace Data
    {
        public class SimpleStatAsset : StatAssetBase
        {
            [SerializeField]
            private StatNodeReference value_;

            public override float CalculateValue()
            {
                return this.value_.GetValue();
            }

            public override void InitializeInvalidateCallbacks()
            {
                this.value_.InitializeInvalidateCallBacks();
                this.value_.UnregisterOnInvalidateCallBack(this.CommonStatInvalidateCallback);
                this.value_.RegisterOnInvalidateCallback(this.CommonStatInvalidateCallback, true);
            }

            public override void RemoveInvalidateCallbacks()
            {
                this.value_.RemoveInvalidateCallbacks();
                this.value_.UnregisterOnInvalidateCallBack(this.CommonStatInvalidateCallback);
            }
        }
    }
}
