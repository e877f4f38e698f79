/*
 * Places instantiator prefabs at layout points carrying one tag, through the Copenhagen layout job
 * system. On load it rolls the total chance once. On success it registers a normal-priority job
 * whose choose step claims up to a rolled number of matching points, capped per room. Its done
 * step instantiates one prefab per claimed point at a random spot around it. The points list and
 * per-room counts are created for each load and shared by both steps through closures.
 */
using Valrarel;
using Valrarel.Data;
using Valrarel.Handle;
using Valrarel.Utilities;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;
using Priterix.LevelGeneration.Copenhagen;
using Priterix.Utilities;

namespace Priterix.LevelGeneration.Persephone {
    public class PersephoneMatrixPassDataLoader : MatrixPassDataLoaderBase {
        [SerializeField]
        private StatNodeReference total_chance_;

        [SerializeField]
        private RangeValue count_range_;

        [SerializeField]
        private TagPointAsset tag_asset_;

        /// <summary>
        /// Each pair's chance feeds GetRandomIndexByIndipendentChances. The attribute keeps values
        /// saved under the old field name loading into this one.
        /// </summary>
        [SerializeField]
        [PairPropertyDrawer(1, 0.6f)]
        [FormerlySerializedAs("chest_prefab_handles_")]
        private List<InstantiatorHandleProbabilityPair> prefab_handles_;

        /// <summary>
        /// Passed with the tag's gizmo radius to GetRandomPosition; it sets how far from the point
        /// the prefab lands.
        /// </summary>
        [SerializeField]
        private RangeValue spawn_distance_from_center_;

        /// <summary>
        /// Limits claimed points per room; a value of 0 rejects every point.
        /// </summary>
        [SerializeField]
        private int max_per_room_count_;

        #region Properties

        public StatNodeReference pTotalChance { get { return total_chance_; } }

        #endregion


        #region override

        /// <summary>
        /// LoadingData reads index 0 as Copenhagen pass data, so that type must stay first in this
        /// list.
        /// </summary>
        public override List<Type> GetRequiredDataTypes() {
            List<Type> required_datas = new List<Type>();
            required_datas.Add(typeof(CopenhagenMatrixPassData));

            return required_datas;
        }


        public override List<Type> GetDependentTypes() {
            List<Type> required_datas = new List<Type>();
            required_datas.Add(typeof(CopenhagenMatrixPassDataLoader));

            return required_datas;
        }

        protected override void LoadingData(TileContainersProxyCollection tile_containers_proxy_collection, List<MatrixPassDataBase> required_datas) {
            // A failed roll registers nothing, so the level gets none of these spawns.
            if (RandomUtility.TryChance(total_chance_.GetValue())) {
                CopenhagenMatrixPassData data = required_datas[0] as CopenhagenMatrixPassData;

                List<LayoutPointNode> points = new List<LayoutPointNode>();
                Dictionary<int, int> rooms_point_count = new Dictionary<int, int>();
                data.RegisterLayoutJob(LayoutChoosePriority.Normal, GetLayoutChoose(data, points, rooms_point_count), GetLayoutDone(points));
            }
        }

        protected override void UnloadingData(SceneExitModeEnum exit_mode) {
        }

        private LayoutChooseDelegate GetLayoutChoose(CopenhagenMatrixPassData data, List<LayoutPointNode> points, Dictionary<int, int> rooms_point_count) {
            // The count is rolled here, once per load when the delegate is built, not when the job
            // runs.
            int count = count_range_.GetRandomInt();
            return (CopenhagenMatrixPassData d) => {
                for (int i = 0; i < count; i++) {
                    // The filter accepts only points with this tag in rooms still under the cap.
                    // Counts are read fresh on each draw, so a room closes as soon as it reaches
                    // max_per_room_count_.
                    LayoutPointNode point = data.GetRandomPoint(p => {
                        if (p.pTag == tag_asset_) {
                            int tile_container_id = p.pTileContainerID;
                            int count_in_in_tile_container = 0;
                            if (rooms_point_count.ContainsKey(tile_container_id)) {
                                count_in_in_tile_container = rooms_point_count[tile_container_id];
                            }

                            return count_in_in_tile_container < max_per_room_count_;
                        }
                        return false;
                    });

                    if (point != null) {
                        // Counting before the next draw keeps the per-room cap exact.
                        if (rooms_point_count.ContainsKey(point.pTileContainerID)) {
                            rooms_point_count[point.pTileContainerID]++;
                        } else {
                            rooms_point_count.Add(point.pTileContainerID, 1);
                        }

                        points.Add(point);
                        point.Used();
                    } else {
                        // Running out of points stops early. Example: a count of 5 with a cap of 2
                        // and two rooms of three tagged points each yields 4 points and a warning
                        // with requested points=5, found points=4.
                        Debug.LogWarning("No more '" + tag_asset_.name + "' points found! requested points=" + count + ", found points=" + i, this);
                        break;
                    }
                }
            };
        }

        private LayoutDoneDelegate GetLayoutDone(List<LayoutPointNode> points) {
            return () => {
                for (int i = 0; i < points.Count; i++) {
                    LayoutPointNode point = points[i];

                    int idx = RandomUtility.GetRandomIndexByIndipendentChances(prefab_handles_);
                    InstantiatorHandle chest_hanlde = prefab_handles_[idx].pPair1;
                    // The room is looked up by the stored ID rather than by position.
                    RoomComponent tile_container = Matrix.sSinglton.FindTileContainerByID(point.pTileContainerID);

                    GameObject chest = chest_hanlde.AcquireInstance();
                    chest.transform.SetParent(tile_container.transform);
                    // The position is random around the point, within the tag's gizmo radius and
                    // the distance range; an ArcLayoutPointNode limits it to its slice.
                    chest.transform.position = point.GetRandomPosition(point.pTag.pGizmoRadius, spawn_distance_from_center_);
                }
            };
        }

        #endregion
    }
}
