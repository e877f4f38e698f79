/*
 * Per-room data carrying a horizontal and a vertical door prefab; the loader uses these instead of
 * its own prefabs for rooms that have this data. It reports the expiration time
 * TileContainersDataLoadDone. CreateData builds a ScriptableObject instance with both handles set.
 */
using UnityEngine;
using Valrarel.Handle;

namespace Priterix.LevelGeneration.KeyMaker
{
    //-------------------------------------------------------------------
    public class KeyMakerMatrixPassTileContainerData : TileContainerDataBase
    {
        //-------------------------------------------------------------------
        // Data Members
        [SerializeField]
        private InstantiatorHandle horizontal_door_prefab_;

        [SerializeField]
        private InstantiatorHandle vertical_door_prefab_;
        //-------------------------------------------------------------------
        // Properties
        public override TileContainerDataExpirationTimeEnum pExpirationTime
        {
            get
            {
                return TileContainerDataExpirationTimeEnum.TileContainersDataLoadDone;
            }
        }

        public InstantiatorHandle pHorizontalDoorPrefab
        {
            get { return horizontal_door_prefab_; }
        }

        public InstantiatorHandle pVerticalDoorPrefab
        {
            get { return vertical_door_prefab_; }
        }

        //-------------------------------------------------------------------
        // Methods 
        public static KeyMakerMatrixPassTileContainerData CreateData(InstantiatorHandle horizontal_door_prefab, InstantiatorHandle vertical_door_prefab)
        {
            // Built with ScriptableObject.CreateInstance, which Unity requires for
            // ScriptableObject types instead of a constructor.
            KeyMakerMatrixPassTileContainerData data = ScriptableObject.CreateInstance<KeyMakerMatrixPassTileContainerData>();
            // The fields are private, so the static factory sets them directly. Either handle may
            // be null, and then the loader places no door of that orientation.
            data.horizontal_door_prefab_ = horizontal_door_prefab;
            data.vertical_door_prefab_ = vertical_door_prefab;
            return data;
        }
        //-------------------------------------------------------------------
    }
    //-------------------------------------------------------------------
}
