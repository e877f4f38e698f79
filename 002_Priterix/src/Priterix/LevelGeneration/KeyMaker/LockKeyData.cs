/*
 * A serializable record naming one tile container by ID. The key maker pass data keeps lists of
 * these for doors and keys. The ID is fixed at construction and read through pTileContainerID.
 */
using UnityEngine;

namespace Priterix.LevelGeneration.KeyMaker
{
    //-------------------------------------------------------------------
    [System.Serializable]
    public class LockKeyData
    {
        //-------------------------------------------------------------------
        [SerializeField]
        private int tile_container_id_;
        // Constructor
        public LockKeyData(int tile_container_id)
        {
            tile_container_id_ = tile_container_id;
        }

        public int pTileContainerID
        {
            get
            {
                return tile_container_id_;
            }
        }
        //-------------------------------------------------------------------
    }
    //-------------------------------------------------------------------
}
