/*
 * Per-room flag telling SmithPassDataLoader whether patterns may be assigned to spawn areas in
 * that room; a room without this data is treated as allowed.
 */
using UnityEngine;

namespace Priterix.LevelGeneration.Smith
{
    public class SmithTileContainerData : TileContainerDataBase
    {
        [SerializeField]
        private bool is_allowed_;
        public bool pIsAllowed { get { return is_allowed_; } }

        /// <summary>
        /// Reports TileContainersDataLoadDone as the expiration time to the tile container data
        /// system.
        /// </summary>
        public override TileContainerDataExpirationTimeEnum pExpirationTime
        {
            get
            {
                return TileContainerDataExpirationTimeEnum.TileContainersDataLoadDone;
            }
        }

        /// <summary>
        /// Runtime factory; it sets is_allowed_ directly because the property has no setter.
        /// </summary>
        public static SmithTileContainerData CreateData(bool is_allowed)
        {
            SmithTileContainerData instance = ScriptableObject.CreateInstance<SmithTileContainerData>();
            instance.is_allowed_ = is_allowed;

            return instance;
        }
    }
}
