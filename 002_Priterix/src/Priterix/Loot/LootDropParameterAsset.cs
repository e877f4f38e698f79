/*
 * ScriptableObject holding loot drop tuning: a list pairing loot types with drop-chance stat
 * references, plus three stat assets for common, rare and legendary passive item probabilities.
 */
using Valrarel;
using Valrarel.Data;
using System.Collections.Generic;
using UnityEngine;

namespace Priterix.Loot
{
    public class LootDropParameterAsset : ScriptableObject
    {
        #region Public  -  
        /// <summary>
        /// Linear search that returns the first pair's stat for the type, so duplicate entries
        /// after it are ignored. Returns null when the type has no entry.
        /// </summary>
        public IStat GetDropChance(LootTypeEnum loot_type)
        {
            LootTypeDropProbabilityPair pair = drop_chances_.Find(item => item.pPair1 == loot_type);
            if(pair != null)
            {
                return pair.pPair2;
            }

            return null;
        }

        public StatAssetBase pPassiveItemCommonProbability
        {
            get { return passive_item_common_probability_; }
        }

        public StatAssetBase pPassiveItemRareProbability
        {
            get { return passive_item_rare_probability_; }
        }

        public StatAssetBase pPassiveItemLegendaryProbability
        {
            get { return passive_item_legendary_probability_; }
        }
        #endregion


        #region Private  -  
        /// <summary>
        /// Pairs the loot type key with the stat used as its drop chance.
        /// </summary>
        [PairPropertyDrawer(2, 0.6f)]
        [SerializeField] private List<LootTypeDropProbabilityPair> drop_chances_;
        [SerializeField] private StatAssetBase passive_item_common_probability_;
        [SerializeField] private StatAssetBase passive_item_rare_probability_;
        [SerializeField] private StatAssetBase passive_item_legendary_probability_;
        #endregion
    }
}
