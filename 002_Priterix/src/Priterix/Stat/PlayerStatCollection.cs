/*
 * Links one player character to its list of stat assets, each keyed by StatEnum, and returns one
 * asset by enum.
 */
using System.Collections.Generic;
using UnityEngine;

using Priterix.Player;
using Priterix.Level;
using Valrarel.Data;

namespace Priterix.Stat
{
    [System.Serializable]
    public class PlayerStatCollection
    {
        [SerializeField]
        private PlayerCharacterEnum player_enum_;
        [SerializeField]
        private List<PlayerStatPair> stats_;
 
        public PlayerCharacterEnum pPlayerEnum            {   get { return player_enum_; }              }
 
        /// <summary>
        /// Linear scan in which the first entry with a matching enum wins; returns null when the
        /// character has no such stat.
        /// </summary>
        public StatAssetBase GetStat(StatEnum stat_enum)
        {
            for (int e = 0; e < stats_.Count; ++e)
            {
                if (stats_[e].pPair1 == stat_enum)
                    return stats_[e].pPair2;
            }
            return null;
        }
    }
}
