/*
 * On level load, shows the current floor's player-friendly name on the screen text HUD, with an
 * empty second text and a display time read from a stat node. Unloading does nothing.
 */
using Valrarel.Data;
using System.Collections.Generic;
using UnityEngine;

namespace Priterix.LevelGeneration.Sati
{
    public class SatiMatrixPassDataLoader : MatrixPassDataLoaderBase
    {
        [SerializeField]
        StatNodeReference level_name_duration_;

        protected override void LoadingData(TileContainersProxyCollection tile_containers_proxy_collection, List<MatrixPassDataBase> required_datas)
        {
            UI.ScreenTextHUDComponent.sSingleton.ShowText(Matrix.sSinglton.pFloorData.pPlayerFriendlyName, string.Empty, level_name_duration_.GetValue());
        }

        protected override void UnloadingData(SceneExitModeEnum exit_mode)
        {

        }
    }
}
