/*
 * Scene-wide holder for the Merovingian loot settings, reachable through sSingleton once its Awake
 * has run. The loot loader asks it for a room's loot value by path type and then for that value's
 * giver count range. It also supplies the tag that marks loot spawn points.
 */
using Valrarel;
using System.Collections.Generic;
using UnityEngine;
using Priterix.LevelGeneration.Copenhagen;
using Priterix.LevelGeneration.Environment;

namespace Priterix.LevelGeneration.Merovingian {
    public class MerovingianMatrixPassStaticDataContainer : MonoBehaviour {
        [SerializeField]
        private TileContainerLootValueProbabilityPackage main_path_probabilities_;

        [SerializeField]
        private TileContainerLootValueProbabilityPackage branch_path_probabilities_;

        [SerializeField]
        private List<TileContainerLootValueRangePair> resource_droppers_count_range_;

        [SerializeField]
        private TagPointAsset loot_spawning_tag_;


        #region Properties

        /// <summary>
        /// Set in Awake, so a later Awake on another instance replaces it.
        /// </summary>
        public static MerovingianMatrixPassStaticDataContainer sSingleton { get; private set; }

        public TagPointAsset pLootSpawningTag { get { return loot_spawning_tag_; } }

        #endregion


        #region Public functions

        /// <summary>
        /// Only MainPath uses the main-path package; every other path type falls back to the branch
        /// package.
        /// </summary>
        public TileContainerLootValueEnum GetRandomTileContainerLootValueEnum(PathTypeEnum tile_container_path_type_enum) {
            switch (tile_container_path_type_enum) {
                case PathTypeEnum.MainPath: return main_path_probabilities_.GetRandomItem();
                default: return branch_path_probabilities_.GetRandomItem();
            }
        }

        public RangeValue GetResourceDropperCountRange(TileContainerLootValueEnum loot_value_enum) {
            // The first pair matching the value wins. If a value has no pair, Find returns null
            // and reading pPair2 throws, so every loot value used needs an entry.
            RangeValue count_range = resource_droppers_count_range_.Find(pair => pair.pPair1 == loot_value_enum).pPair2;
            return count_range;
        }

        #endregion


        #region MonoBehaviour messages

        private void Awake() {
            sSingleton = this;
        }

        #endregion
    }
}
