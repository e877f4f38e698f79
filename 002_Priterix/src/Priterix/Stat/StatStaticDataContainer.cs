/*
 * Holds the scene-wide stat tables set in the Inspector. These are the enemy and player stat CSVs,
 * the enemy damage and health multiplier stat references, the per-character level-up CSVs, the
 * home level-up CSV and the per-character stat collections. Code reaches it through sSingleton and
 * looks up a character's data by PlayerCharacterEnum. Each lookup scans its list and returns the
 * first match or null.
 */
using System.Collections.Generic;
using UnityEngine;

using Priterix.Player;
using Valrarel.Data;

namespace Priterix.Stat
{
    public class StatStaticDataContainer : MonoBehaviour
    {
        private static StatStaticDataContainer singleton_;

        [SerializeField]
        private CSVAsset enemies_stat_csv_;
        [SerializeField]
        private StatNodeReference enemies_damage_multiplier_stat_;
        [SerializeField]
        private StatNodeReference enemies_health_multiplier_stat_;
        
        [SerializeField]
        private CSVAsset players_stat_csv_;
        [SerializeField]
        private List<PlayerLevelUpCollection> players_levelUp_csvs_;
        [SerializeField]
        private CSVAsset home_levelUp_csv_;
        [SerializeField]
        private List<PlayerStatCollection> players_stats_;

        /// <summary>
        /// In play mode this returns the instance stored by Awake, which is null until Awake has
        /// run. Outside play mode Awake may not have run, so it searches the loaded scene with
        /// FindObjectOfType on every access instead.
        /// </summary>
        public static StatStaticDataContainer sSingleton
        {
            get
            {
                if (Application.isPlaying)
                {
                    return singleton_;
                }
                else
                {
                    return FindObjectOfType<StatStaticDataContainer>();
                }
            }
        }

        public CSVAsset pEnemiesStatCSV                       { get { return enemies_stat_csv_; }                           }
        public StatNodeReference pEnemiesDamageMultiplierStat { get { return enemies_damage_multiplier_stat_; }             }
        public StatNodeReference pEnemiesHealthMultiplierStat { get { return enemies_health_multiplier_stat_; }             }
        public CSVAsset pPlayersStatCSV                       { get { return players_stat_csv_; }                           }
        public CSVAsset pHomeLevelUpCSV                       { get { return home_levelUp_csv_; }                           }

        /// <summary>
        /// Linear scan: if two entries share a character, the earlier one wins, and a missing
        /// character yields null; GetPlayerLevelUp below works the same way.
        /// </summary>
        public PlayerStatCollection GetPlayerStats(PlayerCharacterEnum player_enum)
        {
            for (int p = 0; p < players_stats_.Count; ++p)
            {
                if (players_stats_[p].pPlayerEnum == player_enum)
                    return players_stats_[p];
            }
            return null;
        }

        public PlayerLevelUpCollection GetPlayerLevelUp(PlayerCharacterEnum player_enum)
        {
            for(int l = 0; l < players_levelUp_csvs_.Count; ++l)
            {
                if (players_levelUp_csvs_[l].pPlayerEnum == player_enum)
                    return players_levelUp_csvs_[l];
            }
            return null;
        }

        /// <summary>
        /// Null passes straight through: an unknown character and a character without that stat
        /// both return null, so callers can't tell which one was missing.
        /// </summary>
        public StatAssetBase GetPlayerStat(PlayerCharacterEnum player_enum, StatEnum stat_enum)
        {
            PlayerStatCollection player_stat = GetPlayerStats(player_enum);
            if (player_stat != null)
                return player_stat.GetStat(stat_enum);
            return null;
        }

        void Awake()
        {
            singleton_ = this;
        }
    }
}
