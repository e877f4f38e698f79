/*
 * Configurable source of MerovingianTileContainerData. Each call builds a fresh data object
 * carrying this generator's allow flag and ignores the room generator asset passed in.
 */
using UnityEngine;

namespace Priterix.LevelGeneration.Merovingian {

    public class MerovingianTileContainerDataGenerator : TileContainerDataGeneratorBase {
        [SerializeField]
        private bool is_allowed_;


        #region Constructors

        public MerovingianTileContainerDataGenerator() {
            // Rooms are allowed unless this flag is turned off.
            is_allowed_ = true;
        }

        #endregion


        #region Properties

        public bool pIsAllowed { get { return is_allowed_; } }

        #endregion


        #region override

        public override TileContainerDataBase GenerateTileContainerData(RoomGeneratorAsset tile_container_generator_asset) {
            return MerovingianTileContainerData.CreateData(is_allowed_);
        }

        #endregion
    }
}
