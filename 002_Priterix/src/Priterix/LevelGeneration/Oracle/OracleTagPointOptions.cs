/*
 * Binds one layout tag to a set of prefabs. LoadPrefabs spawns a prefab at every remaining layout
 * point with that tag, unless the tag was already handled, and then records the tag. Each spawn
 * claims the point and picks a prefab. It then either lets the prefab's
 * OracleSpawningPlacementBase place it, or puts it at the point inside the room found there.
 */
using Valrarel.Utilities;
using System.Collections.Generic;
using UnityEngine;
using Priterix.LevelGeneration.Copenhagen;
using Priterix.Utilities;

namespace Priterix.LevelGeneration.Oracle {
    [System.Serializable]
    public class OracleTagPointOptions {
        [SerializeField]
        private string name_;

        [SerializeField]
        private TagPointAsset tag_;

        [SerializeField, Valrarel.PairPropertyDrawer(1, 0.6f)]
        private List<PrefabHandleProbabilityPair> prefabs_;


        #region Properties

        public TagPointAsset pTag { get { return tag_; } }

        public List<PrefabHandleProbabilityPair> pPrefabs { get { return prefabs_; } }

        #endregion


        #region Public functions

        public void LoadPrefabs(List<TagPointAsset> loaded_tags) {
            // The tag check comes first, so a repeated tag spawns nothing and is not recorded
            // again.
            if (loaded_tags.Contains(tag_)) {
                Debug.LogError(tag_ + " tag is already loaded!");
                return;
            }

            Architect.InvokeMethodOnRemainingLayoutPoints(point => point.pTag == tag_, point => SpawnAtPoint(point));

            loaded_tags.Add(tag_);
        }

        #endregion


        #region private functions

        private void SpawnAtPoint(LayoutPointNode point) {
            point.Used();

            PrefabHandleProbabilityPair prefab_selected = RandomUtility.GetRandomItem(prefabs_);
            GameObject instance = prefab_selected.pPair1.AcquireInstance();
            OracleSpawningPlacementBase placement = instance.GetComponent<OracleSpawningPlacementBase>();
            // A placement component receives the node itself and handles positioning. Without one,
            // the instance goes at the point and under the room found there, keeping its world
            // position because SetParent is passed true.
            if (placement != null) {
                placement.Place(point);
            } else {
                RoomComponent tile_container_component = Matrix.sSinglton.FindTileContainerByPosition(point.pPosition);
                instance.transform.position = point.pPosition;
                instance.transform.SetParent(tile_container_component.transform, true);
            }
        }

        #endregion
    }
}
