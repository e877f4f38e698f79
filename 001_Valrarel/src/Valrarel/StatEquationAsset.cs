/*
 * Stat asset whose value is the sum of weighted equation parts, passed through the base class's
 * modifiers. It listens to every part's stat node, so a change in any term invalidates the total.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Valrarel
{
    namespace Data
    {
        public class StatEquationAsset : StatAssetBase
        {
            [SerializeField]
            private List<EquationPart> parts_;

            public override float CalculateValue()
            {
                // Example: parts 2 × 5 and -1 × 3 sum to 7, and an empty list gives 0. Unlike the
                // callback methods, this method does not null-check parts_.
                float value = 0f;

                for (int i = 0; i < this.parts_.Count; i ++)
                {
                    value += this.parts_[i].GetValue();
                }

                return value;
            }

            public override void InitializeInvalidateCallbacks()
            {
                if (this.parts_ != null)
                {
                    for (int i = 0; i < this.parts_.Count; i ++)
                    {
                        StatNodeReference stat_node = this.parts_[i].pStatNode;

                        if (stat_node != null)
                        {
                            stat_node.InitializeInvalidateCallBacks();
                            // Unregistering and then registering stops repeated OnEnable calls
                            // from stacking subscriptions; call_now false raises nothing at wiring
                            // time.
                            stat_node.UnregisterOnInvalidateCallBack(this.CommonStatInvalidateCallback);
                            stat_node.RegisterOnInvalidateCallback(this.CommonStatInvalidateCallback, false);
                        }
                    }
                }
            }

            public override void RemoveInvalidateCallbacks()
            {
                if (this.parts_ != null)
                {
                    for (int i = 0; i < this.parts_.Count; i ++)
                    {
                        StatNodeReference stat_node = this.parts_[i].pStatNode;

                        if (stat_node != null)
                        {
                            stat_node.RemoveInvalidateCallbacks();
                            stat_node.UnregisterOnInvalidateCallBack(this.CommonStatInvalidateCallback);
                        }
                    }
                }
            }
        }
    }
}
