/*
 * Stat asset whose value is the product of two stat nodes and every node in a list of related
 * upgrade stats, with the base class then applying modifiers. It listens to each of these sources
 * so that a change in any of them invalidates this asset. InitializeInvalidateCallbacks wires all
 * the sources as a group and RemoveInvalidateCallbacks unwires them.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Valrarel
{
    namespace Data
    {
        public class MultiplierStatAsset : StatAssetBase
        {
            [SerializeField]
            private StatNodeReference stat_node_1_;
            [SerializeField]
            private StatNodeReference stat_node_2_;
            [SerializeField]
            private List<StatNodeReference> relatedUpgradeStats_;

            public StatNodeReference pStatNode1 { get { return this.stat_node_1_; } }
            public StatNodeReference pStatNode { get { return this.stat_node_2_; } }
            public List<StatNodeReference> pRelatedUpgradeStats { get { return this.relatedUpgradeStats_; } }

            /// <summary>
            /// Example: nodes 2 and 3 with upgrades 1.5 and 2 give 2 × 3 × 1.5 × 2 = 18, and an
            /// empty list leaves 6. Neither node nor the list is null-checked here, so all must be
            /// assigned.
            /// </summary>
            public override float CalculateValue()
            {
                float finalMultiplier = this.stat_node_1_.GetValue() * this.stat_node_2_.GetValue();
                for (int i=0;i<this.relatedUpgradeStats_.Count;i++)
                {
                    finalMultiplier *= this.relatedUpgradeStats_[i].GetValue();
                }
                return finalMultiplier;
            }

            public override void InitializeInvalidateCallbacks()
            {
                if (this.stat_node_1_ != null)
                {
                    this.stat_node_1_.InitializeInvalidateCallBacks();
                    // Unregistering before registering stops repeated runs, such as the base
                    // class's OnEnable, from stacking duplicate subscriptions. call_now is false,
                    // so wiring alone raises nothing.
                    this.stat_node_1_.UnregisterOnInvalidateCallBack(CommonStatInvalidateCallback);
                    this.stat_node_1_.RegisterOnInvalidateCallback(CommonStatInvalidateCallback, false);
                }
                if (this.stat_node_2_ != null)
                {
                    this.stat_node_2_.InitializeInvalidateCallBacks();
                    this.stat_node_2_.UnregisterOnInvalidateCallBack(CommonStatInvalidateCallback);
                    this.stat_node_2_.RegisterOnInvalidateCallback(CommonStatInvalidateCallback, false);
                }
                // Unlike the two single nodes, list entries are not null-checked, so a null entry
                // throws.
                for (int i = 0;i < this.relatedUpgradeStats_.Count;i++)
                {
                    this.relatedUpgradeStats_[i].InitializeInvalidateCallBacks();
                    this.relatedUpgradeStats_[i].UnregisterOnInvalidateCallBack(CommonStatInvalidateCallback);
                    this.relatedUpgradeStats_[i].RegisterOnInvalidateCallback(CommonStatInvalidateCallback, false);
                }
            }
            public override void RemoveInvalidateCallbacks()
            {
                if (this.stat_node_1_ != null)
                {
                    // Each source first drops its own upstream callbacks, and then this asset's
                    // handler is removed from it.
                    this.stat_node_1_.RemoveInvalidateCallbacks();
                    this.stat_node_1_.UnregisterOnInvalidateCallBack(CommonStatInvalidateCallback);
                }
                if (this.stat_node_2_ != null)
                {
                    this.stat_node_2_.RemoveInvalidateCallbacks();
                    this.stat_node_2_.UnregisterOnInvalidateCallBack(CommonStatInvalidateCallback);
                }
                for (int i = 0; i < this.relatedUpgradeStats_.Count; i++)
                {
                    this.relatedUpgradeStats_[i].RemoveInvalidateCallbacks();
                    this.relatedUpgradeStats_[i].UnregisterOnInvalidateCallBack(CommonStatInvalidateCallback);
                }
            }
        }
    }
}
