/*
 * Matrix pass loader that applies one EnvironmentBase asset to the generated tile map. It calls
 * InitializeEnvironment, then for each tile spawns a tile prefab and runs InitializeTile, then
 * calls FinalizeEnvironment. It then publishes whether a player light is needed under
 * "IsPlayerLightRequired" and switches each player's point light to match.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using Priterix.GameManager;
using Priterix.Player;
using Priterix.Utilities;

using Priterix.LevelGeneration.Players;



namespace Priterix.LevelGeneration.Environment
{
    public class EnvironmentMatrixPassDataLoader : MatrixPassDataLoaderBase
    {
        [SerializeField]
        private EnvironmentBase environment_;



        #region MatrixPassDataLoaderBase
        /// <summary>
        /// Lists the players loader as required, since this pass later reads the player list to set
        /// their lights.
        /// </summary>
        public override List<Type> GetRequiredTypes()
        {
            List<Type> result = new List<Type>();
            result.Add(typeof(PlayersMatrixPassDataLoader));
            return result;
        }

        public override List<Type> GetRequiredDataTypes()
        {
            // This pass names no required data types.
            return null;
        }

        protected override void LoadingData(TileContainersProxyCollection tile_containers_proxy_collection, List<MatrixPassDataBase> required_datas)
        {
            int map_width = Matrix.sSinglton.pTileMap.GetMapWidth();
            int map_height = Matrix.sSinglton.pTileMap.GetMapHeight();

            environment_.InitializeEnvironment();
            for (int i = 0; i < map_width; i++)
            {
                for (int j = 0; j < map_height; j++)
                {
                    Tile tile = Matrix.sSinglton.pTileMap[i][j];
                    TileTypeEnum tile_type = tile.GetTileTypeEnum();
                    // Tiles of type Nothing are skipped entirely: no prefab is spawned for them.
                    if (tile_type != TileTypeEnum.Nothing)
                    {
                        LoadTile(Matrix.sSinglton, tile_type, i, j, environment_);
                    }
                }
            }
            environment_.FinalizeEnvironment();

            // The flag is stored in the Matrix public data base and pushed straight to every
            // player returned by GetPlayers(false).
            bool is_player_light_required = environment_.GetIsPlayerLightRequired();
            Matrix.sSinglton.pPublicDataBase.AddItem("IsPlayerLightRequired", is_player_light_required);

            List<PlayerBase> players = GameManagerComponent.sSingleton.GetPlayers(false);
            for (int i = 0; i < players.Count; ++i)
            {
                players[i].SetPointLightState(is_player_light_required);
            }
        }

        /// <summary>
        /// Spawns a tile prefab instance, using the tile's string form as the name argument, and
        /// parents it to the room that owns the tile. It sets the world position after parenting.
        /// Only tiles with pSetSprite get their TileComponent linked back to the tile and passed to
        /// the environment.
        /// </summary>
        private void LoadTile(Matrix matrix, TileTypeEnum tile_type, int i, int j, EnvironmentBase tile_set)
        {
            Tile tile = matrix.pTileMap.FindTile(i, j);
            GameObject tile_object = EnvironmentMatrixPassStaticDataContainer.sSingleton.pTilePrefabHandle.AcquireInstance(tile.ToString());
            GameObject room_game_object = Architect.GetRoomGameObject(tile);
            tile_object.transform.SetParent(room_game_object.transform);
            tile_object.transform.position = Architect.LocationToPosition(new Vector2(i, j));
            if (tile.pSetSprite)
            {
                TileComponent tile_component = tile_object.GetComponent<TileComponent>();
                tile.pTileComponent = tile_component;
                tile_set.InitializeTile(tile, tile_component, i, j);
            }
        }

        protected override void UnloadingData(SceneExitModeEnum exit_mode)
        {
            ;
        }
        #endregion
    }
}
