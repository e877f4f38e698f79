/*
 * Turns PlayersMatrixPassData into spawned players: it declares that type as its only required
 * data, then on load hands the stored start positions to Architect.LoadPlayersAt. Unloading does
 * nothing here.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Priterix.Utilities;

namespace Priterix.LevelGeneration.Players
{
    public class PlayersMatrixPassDataLoader : MatrixPassDataLoaderBase
    {

        public override List<System.Type> GetRequiredDataTypes()
        {
            List<System.Type> data_list = new List<Type>();
            data_list.Add(typeof(PlayersMatrixPassData));
            return data_list;
        }

        protected override void LoadingData(TileContainersProxyCollection tile_containers_proxy_collection, List<MatrixPassDataBase> required_datas)
        {
            // Index 0 holds the PlayersMatrixPassData because it is the only type listed by
            // GetRequiredDataTypes.
            PlayersMatrixPassData player_data = required_datas[0] as PlayersMatrixPassData;
            LoadPlayers(player_data.pPlayersStartPosition);
        }

        protected override void UnloadingData(SceneExitModeEnum exit_mode)
        {

        }

        void LoadPlayers(List<Vector2> players_start_position)
        {
            Architect.LoadPlayersAt(players_start_position, true);
        }
    }

}
