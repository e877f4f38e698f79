/*
 * Builds box colliders for wall geometry by scanning the tile map column by column. Consecutive
 * wall tiles in a column that need the geometry pass and share a room are merged into one
 * collider. Each collider is parented under a per-room "Geometery" object created on first use.
 * The pass names the environment loader as a required type.
 */
using UnityEngine;
using Valrarel.Pool;
using Priterix.LevelGeneration;
using System;
using System.Collections.Generic;
using Valrarel.Handle;
using Valrarel.Utilities;
using Priterix.Castle;
using Priterix.LevelGeneration.Environment;
using Priterix.Utilities;

namespace Priterix.LevelGeneration.Geometry
{
    public class GeometryMatrixPassDataLoader : MatrixPassDataLoaderBase
    {
        [SerializeField]
        PrefabHandle box_physic_prefab_handle_;
        [SerializeField]
        Vector2 physic_offset_;

        public override List<Type> GetRequiredDataTypes()
        {
            return null;
        }

        public override List<System.Type> GetRequiredTypes()
        {
            List<System.Type> result = new List<Type>();
            result.Add(typeof(EnvironmentMatrixPassDataLoader));
            return result;
        }

        protected override void LoadingData(TileContainersProxyCollection tile_containers_proxy_collection, List<MatrixPassDataBase> required_datas)
        {
            // Start of the open wall run, and the room that every tile in the run must share.
            Vector2 geometry_start_location = Vector2.zero;
            RoomComponent last_container = null;

            bool wall_series_start_detected = false;

            int map_width = TileExtensions.GetMapWidth(Matrix.sSinglton.pTileMap);
            int map_height = TileExtensions.GetMapHeight(Matrix.sSinglton.pTileMap);

            // One geometry parent per room container ID; it is reused across all columns.
            Dictionary<int, Transform> parents = new Dictionary<int, Transform>();
            Transform geometry_parent = null;
            for (int i = 0; i < map_width; ++i)
            {
                for (int j = 0; j < map_height; ++j)
                {
                    Tile tile = Matrix.sSinglton.pTileMap[i][j];

                    // The end check runs before the start check, so a tile that ends one run can
                    // immediately start another, for example a wall tile of a different room.
                    if (wall_series_start_detected && CheckWallSeriesEndCondition(tile, last_container))
                    {
                        // The run ends at the previous tile, j - 1, because the current tile does
                        // not belong to it.
                        CreatePhysic(geometry_start_location, new Vector2(i, j - 1), geometry_parent);
                        wall_series_start_detected = false;
                    }

                    if (!wall_series_start_detected && CheckWallSeriesStartCondition(tile))
                    {
                        geometry_start_location = new Vector2(i, j);                      
                        wall_series_start_detected = true;
                    }

                    if(wall_series_start_detected)
                    {
                        // The room and parent are refreshed on every tile inside a run, so the end
                        // check always compares against the room of the latest run tile.
                        last_container = tile.GetRoom();
                        if(parents.ContainsKey(last_container.pTileContainerID))
                        {
                            geometry_parent = parents[last_container.pTileContainerID];
                        }
                        else
                        {
                            geometry_parent = new GameObject("Geometery").transform;
                            geometry_parent.SetParent(last_container.transform);
                            parents.Add(last_container.pTileContainerID, geometry_parent);
                        }
                    }
                }

                // Runs never continue into the next column; an open run is closed at the column's
                // last tile.
                if (wall_series_start_detected)
                {//if there was some series startet but not yet ended, end it after the last iteration at the end of the row
                    CreatePhysic(geometry_start_location, Matrix.sSinglton.pTileMap[i][map_height - 1].pLocation,
                        geometry_parent);
                    wall_series_start_detected = false;
                }
            }
        }

        static bool CheckWallSeriesStartCondition(Tile tile)
        {
            return tile.CheckTilePhysicEnum(TilePhysicEnum.Wall, false) && tile.pRequiresGeometryPass;
        }

        static bool CheckWallSeriesEndCondition(Tile tile, RoomComponent last_container)
        {
            // A run ends on ground, on a change of room, or on a tile that no longer needs the
            // geometry pass.
            return tile.CheckTilePhysicEnum(TilePhysicEnum.Ground, true) || tile.GetRoom() != last_container
                || !tile.pRequiresGeometryPass;
        }

        protected override void UnloadingData(SceneExitModeEnum exit_mode)
        {

        }

        void CreatePhysic(Vector2 start, Vector2 finish, Transform parent_transform)
        {
            // The collider prefab comes from the CargoComponent singleton's handle.
            GameObject result_container = Castle.CargoComponent.sSingleton.pBoxPhysicPrefabHandle.AcquireInstance(false);
            Priterix.Utilities.BoxPhysicComponent result = result_container.GetComponent<Priterix.Utilities.BoxPhysicComponent>();
            // Size counts tiles inclusively and converts them to world units. For example, a run
            // from (3,5) to (3,8) gives (1, 4) * 2 = (2, 8).
            result.InitializeBoxCollider(new Vector2(Mathf.Abs(start.x - finish.x) + 1, Mathf.Abs(start.y - finish.y) + 1)
                * 2.0F, physic_offset_);

            result_container.transform.parent = parent_transform;

            // The collider is centred at the midpoint between the world positions of the run's
            // first and last tiles.
            result_container.transform.position = (start.LocationToPosition() + finish.LocationToPosition()) / 2;
        }
    }
}
