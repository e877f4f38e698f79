/*
 * Asset grouping tag options for the Oracle loader. LoadPrefabs passes the shared tag list through
 * each option in turn, so a duplicate tag inside one asset is refused too.
 */
using System.Collections.Generic;
using UnityEngine;
using Priterix.LevelGeneration.Copenhagen;

namespace Priterix.LevelGeneration.Oracle {
    [System.Serializable]
    public class OracleParametersAsset : ScriptableObject {
        [SerializeField]
        private List<OracleTagPointOptions> tags_;


        #region Properties

        public List<OracleTagPointOptions> pTags { get { return tags_; } }

        #endregion


        #region Public functions

        public void LoadPrefabs(List<TagPointAsset> loaded_tags) {
            for (int i = 0; i < tags_.Count; i++) {
                tags_[i].LoadPrefabs(loaded_tags);
            }
        }

        #endregion
    }
}
