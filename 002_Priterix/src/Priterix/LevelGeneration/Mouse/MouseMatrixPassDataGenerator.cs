/*
 * Spawns prefabs on the ground tiles of every room as a generation step that produces no pass
 * data. For each room it rolls a count. For each spawn it picks a random ground tile, chooses a
 * prefab by independent chances, and adds a random x/y offset to the tile's position. Each
 * instance is then parented to its room.
 */
using Valrarel;
using Valrarel.Data;
using Valrarel.Handle;
using Valrarel.Utilities;
using System;
using System.Collections.Generic;
using UnityEngine;
using Priterix.LevelGeneration.Copenhagen;
using Priterix.LevelGeneration.Environment;
using Priterix.Utilities;

namespace Priterix.LevelGeneration.Mouse {
    public class MouseMatrixPassDataGenerator : MatrixPassDataGeneratorBase {
        [SerializeField]
        private StatNodeReference total_chance_;

        [SerializeField]
        private RangeValue per_room_count_range_;

        /// <summary>
        /// Each pair's chance value feeds GetRandomIndexByIndipendentChances, which picks the
        /// prefab.
        /// </summary>
        [SerializeField]
        [PairPropertyDrawer(1, 0.6f)]
        private List<PrefabHandleProbabilityPair> prefab_handles_;

        /// <summary>
        /// The offsets are added to the tile's position, so a zero range puts the object exactly at
        /// the tile position.
        /// </summary>
        [SerializeField]
        private RangeValue x_offset_;

        [SerializeField]
        private RangeValue y_offset_;

        #region Properties

        public StatNodeReference pTotalChance { get { return total_chance_; } }

        #endregion


        #region override

        /// <summary>
        /// Declares the Copenhagen generator as the only dependency.
        /// </summary>
        public override List<Type> GetDependentTypes() {
            List<Type> types = new List<Type>();
            types.Add(typeof(CopenhagenMatrixPassDataGenerator));

            return types;
        }

        /// <summary>
        /// Spawning happens as a side effect and null is returned, so this pass adds no data for
        /// other passes to require.
        /// </summary>
        public override MatrixPassDataBase GenerateData(TileContainersProxyCollection tile_containers_proxy_collection, MatrixPassDataCollection data_collection) {
            SpawnObjects();
            return null;
        }

        #endregion

        void SpawnObjects() {
            List<RoomComponent> tile_containers = Matrix.sSinglton.pRooms;

            for (int i = 0; i < tile_containers.Count; i++) {
                SpawnObjectsInRoom(tile_containers[i]);
            }
        }

        static Predicate<Tile> po;
        void SpawnObjectsInRoom(RoomComponent room) {
            // Only ground tiles are candidates. A tile can be drawn more than once, so several
            // objects may share one tile.
            List<Tile> tiles = room.FindTiles(tile => tile.CheckTileTypeEnum(TileTypeEnum.Ground));

            // A zero count leaves the room without spawns.
            int count = per_room_count_range_.GetRandomInt();
            for (int i = 0; i < count; i++) {
                Tile tile = RandomUtility.GetRandomItem(tiles);
                int idx = RandomUtility.GetRandomIndexByIndipendentChances(prefab_handles_);
                PrefabHandle prefab_handle = prefab_handles_[idx].pPair1;
                Vector2 position = Architect.LocationToPosition(tile.pLocation) + new Vector2(x_offset_.GetRandomFloat(), y_offset_.GetRandomFloat());

                GameObject instance = prefab_handle.AcquireInstance();
                instance.transform.SetParent(room.transform);
                instance.transform.position = position;
            }
        }
    }
}
