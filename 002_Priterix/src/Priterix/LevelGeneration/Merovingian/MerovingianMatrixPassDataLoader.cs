/*
 * Scatters loot-giver prefabs through the rooms while the level loads. For each room not flagged
 * as disallowed, it rolls a loot value from the room's path type, then rolls how many givers that
 * value allows and which prefabs they are. It then registers a low-priority layout job with the
 * Copenhagen pass data. That job first claims every loot-tag point in the room. Once the layout is
 * done, it splits the givers into contiguous groups, one group per claimed point, and instantiates
 * each giver near its group's point.
 */
using Valrarel;
using Valrarel.Handle;
using Valrarel.Utilities;
using System.Collections.Generic;
using UnityEngine;
using Priterix.LevelGeneration.Copenhagen;
using Priterix.LevelGeneration.Environment;
using Priterix.Utilities;

namespace Priterix.LevelGeneration.Merovingian {
    public class MerovingianMatrixPassDataLoader : MatrixPassDataLoaderBase {
        /// <summary>
        /// Pool of giver prefabs. Picks are uniform and can repeat, so one prefab can appear
        /// several times in a room.
        /// </summary>
        [SerializeField]
        private List<PrefabHandle> loot_giver_prefabs_;

        /// <summary>
        /// Upper bound on how many points a room's givers are split across. It is further capped by
        /// the giver count and by the number of points found.
        /// </summary>
        [SerializeField]
        private int parts_count_;


        #region Constructors

        public MerovingianMatrixPassDataLoader() {
        }

        #endregion


        #region override

        protected override void LoadingData(TileContainersProxyCollection tile_containers_proxy_collection, List<MatrixPassDataBase> required_datas) {
            MerovingianMatrixPassStaticDataContainer data = MerovingianMatrixPassStaticDataContainer.sSingleton;
            List<RoomComponent> tile_containers = Matrix.sSinglton.pRooms;
            for (int i = 0; i < tile_containers.Count; i++) {
                RoomComponent tile_container = tile_containers[i];

                //  dice if the tile_container is allowed for spawning content
                {
                    // A room with no Merovingian data counts as allowed; only an explicit false
                    // flag skips it.
                    MerovingianTileContainerData tile_container_data = tile_container.pDataCollection.GetData<MerovingianTileContainerData>();
                    if (tile_container_data != null && !tile_container_data.pIsAllowed) {
                        continue;
                    }
                }

                // Main-path rooms and all other path types draw from different loot value
                // probabilities.
                TileContainerLootValueEnum loot_value_enum = data.GetRandomTileContainerLootValueEnum(Matrix.sSinglton.pStructure.GetTileContainerPathType(tile_container.pTileContainerID));
                {
                    List<PrefabHandle> loot_givers = DiceForLootGiversInTileContainer(loot_giver_prefabs_, data.GetResourceDropperCountRange(loot_value_enum));
                    DiceForLootGiversLocation(tile_container, loot_givers, parts_count_);
                }
            }
        }

        protected override void UnloadingData(SceneExitModeEnum exit_mode) {
        }

        #endregion


        #region LootGiver

        private void LoadLootGiver(RoomComponent tile_container, LayoutPointNode point, PrefabHandle loot_giver_asset) {
            // The spread comes from the loot tag's gizmo radius, so changing that tag's gizmo
            // changes where givers land.
            Vector2 position = point.GetRandomPosition(MerovingianMatrixPassStaticDataContainer.sSingleton.pLootSpawningTag.pGizmoRadius);

            GameObject loot_giver = loot_giver_asset.AcquireInstance();
            loot_giver.transform.parent = tile_container.transform;
            loot_giver.transform.position = position;

            point.Used();
        }

        /// <summary>
        /// Rolls a count from the range and draws that many prefabs uniformly, with repeats
        /// allowed. A zero count returns an empty list, and DiceForLootGiversLocation then skips
        /// the room.
        /// </summary>
        private List<PrefabHandle> DiceForLootGiversInTileContainer(List<PrefabHandle> loot_givers, RangeValue count_range) {
            List<PrefabHandle> dices = new List<PrefabHandle>(8);

            int count = count_range.GetRandomInt();
            for (int i = 0; i < count; i++) {
                int idx = UnityEngine.Random.Range(0, loot_givers.Count);
                dices.Add(loot_givers[idx]);
            }

            return dices;
        }

        private void PutLootGiversInTileContainer(CopenhagenMatrixPassData data, RoomComponent tile_container, List<PrefabHandle> loot_givers, int parts_count) {
            List<LayoutPointNode> points = new List<LayoutPointNode>();
            // Both steps share the points list through the closure: the choose step fills it while
            // layout runs, and the done step reads it afterwards.
            data.RegisterLayoutJob(LayoutChoosePriority.Low, (CopenhagenMatrixPassData d) => {
                // Claims every remaining loot-tag point in this room. The loop ends only when
                // GetRandomPoint returns null, which relies on used points no longer matching the
                // filter.
                while (true) {
                    LayoutPointNode point = data.GetRandomPoint(p => p.pTileContainerID == tile_container.pTileContainerID && p.pTag == MerovingianMatrixPassStaticDataContainer.sSingleton.pLootSpawningTag);
                    if (point == null) {
                        break;
                    }

                    point.Used();
                    points.Add(point);
                }
            }, () => {
                // Caps the group count so each group gets at least one giver and its own point. If
                // no points were found, nothing is spawned.
                parts_count = Mathf.Min(parts_count, loot_givers.Count);
                parts_count = Mathf.Min(parts_count, points.Count);
                if (parts_count <= 0) {
                    return;
                }

                // Candidate cut indices run from 1 to Count - 1, so no group can start empty.
                List<int> parts = new List<int>(loot_givers.Count);
                for (int i = 1; i < loot_givers.Count; i++) {
                    parts.Add(i);
                }

                // Random removal leaves parts_count - 1 distinct cuts. After sorting, they split
                // the givers into parts_count contiguous groups.
                while (parts.Count > parts_count - 1) {
                    parts.RemoveAt(UnityEngine.Random.Range(0, parts.Count));
                }

                parts.Sort();

                Vector2 center = tile_container.pArea.center;

                int c = 0;
                for (int i = 0; i < loot_givers.Count; i++) {
                    PrefabHandle loot_giver_asset = loot_givers[i];

                    // Moves to the next group when i reaches the next cut. The cuts are distinct
                    // and i rises by one, so one step per index is enough. Example: with 5 givers
                    // and cut [3], givers 0-2 go to points[0] and givers 3-4 go to points[1].
                    if (c < parts.Count && i >= parts[c]) {
                        c++;
                    }

                    int poly_start = c >= 1 ? parts[c - 1] : 0;
                    int points_count_in_poly = (c < parts.Count ? parts[c] : loot_givers.Count) - poly_start;
                    float poly_distance = Mathf.Pow(points_count_in_poly, 0.3f);
                    float poly_location_in_poly = i - poly_start;
                    float relative_distance = poly_location_in_poly / points_count_in_poly * poly_distance;

                    // c never exceeds parts_count - 1, and the caps above keep that below
                    // points.Count.
                    LoadLootGiver(tile_container, points[c], loot_giver_asset);
                }
            });
        }

        /// <summary>
        /// Nothing is registered for a room that rolled no givers. Otherwise the Copenhagen pass
        /// data must exist, because its layout jobs decide where the givers go.
        /// </summary>
        private void DiceForLootGiversLocation(RoomComponent tile_container, List<PrefabHandle> loot_givers, int parts_count) {
            if (loot_givers.Count > 0) {
                CopenhagenMatrixPassData copenhagen_data = Matrix.sSinglton.pMatrixPassDataCollection.GetData(typeof(CopenhagenMatrixPassData)) as CopenhagenMatrixPassData;
                if (copenhagen_data != null) {
                    PutLootGiversInTileContainer(copenhagen_data, tile_container, loot_givers, parts_count);
                } else {
                    throw new System.Exception("No CopenhagenMatrixPassData found!");
                }
            }
        }

        #endregion
    }
}
