/*
 * One weighted term of a stat equation: GetValue multiplies the referenced stat node's value by
 * the serialized multiplier, so multiplier 2 with a node value of 5 gives 10.
 */
using UnityEngine;

namespace Valrarel
{
    namespace Data
    {
        [System.Serializable]
        public class EquationPart
        {
            [SerializeField]
            private float multiplier_;
            [SerializeField]
            private StatNodeReference stat_node_;

            public float pMultiplier { get { return this.multiplier_; } }
            public StatNodeReference pStatNode { get { return this.stat_node_; } }

            public float GetValue()
            {
                return this.multiplier_ * this.stat_node_.GetValue();
            }
        }
    }
}
