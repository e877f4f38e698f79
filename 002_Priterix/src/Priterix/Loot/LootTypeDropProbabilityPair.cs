/*
 * Concrete serializable Pair binding a loot type to a drop-chance stat reference, used as the list
 * element in LootDropParameterAsset.
 */
using Valrarel;
using Valrarel.Data;
using System;

namespace Priterix.Loot
{
    [Serializable]
    public class LootTypeDropProbabilityPair : Pair<LootTypeEnum, StatNodeReference>
    {
        public LootTypeDropProbabilityPair(LootTypeEnum pair1, StatNodeReference pair2) : base(pair1, pair2)
        {

        }
    }
}
