/*
 * Per-room flag telling the Merovingian loot loader whether the room may receive loot givers. It
 * expires once tile container data loading is done.
 */
using UnityEngine;

namespace Priterix.LevelGeneration.Merovingian {

    public class MerovingianTileContainerData : TileContainerDataBase {
        [SerializeField]
        private bool is_allowed_;


        #region Constructors

        public static MerovingianTileContainerData CreateData(bool is_allowed) {
            // Built through the inherited CreateInstance rather than a constructor, so the flag is
            // assigned afterwards.
            MerovingianTileContainerData data = CreateInstance<MerovingianTileContainerData>();
            data.is_allowed_ = is_allowed;
            return data;
        }

        #endregion


        #region Properties

        public override TileContainerDataExpirationTimeEnum pExpirationTime { get { return TileContainerDataExpirationTimeEnum.TileContainersDataLoadDone; } }

        public bool pIsAllowed { get { return is_allowed_; } }

        #endregion
    }
}
