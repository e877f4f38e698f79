/*
 * Builds the key maker pass data by creating it with the finish door key asset, then adding one
 * door entry for each room in the matrix that has none yet. No other pass data is declared as
 * required.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

using Priterix.LevelGeneration;

namespace Priterix.LevelGeneration.KeyMaker
{
    public class KeyMakerMatrixPassDataGenerator : MatrixPassDataGeneratorBase
    {
        //-------------------------------------------------------------------
        // Serializable Data Members
        [SerializeField]
        private KeyAsset finish_door_key_asset_;

        [SerializeField]
        private KeyAsset normal_key_asset_;
        //-------------------------------------------------------------------
        // Methods
        public override List<Type> GetRequiredTypes()
        {
            // No required pass data types are declared.
            return null;
        }

        public override MatrixPassDataBase GenerateData(TileContainersProxyCollection tile_containers_proxy_collection
            , MatrixPassDataCollection data_collection)
        {
            KeyMakerMatixPassData data = new KeyMakerMatixPassData(finish_door_key_asset_);

            AddNotLockedDoors(data);

            return data;
        }

        void AddNotLockedDoors(KeyMakerMatixPassData data)
        {
            // Rooms are read from the matrix singleton, not from the proxy collection passed to
            // GenerateData.
            var rooms = Matrix.sSinglton.pRooms;

            for (int i = 0; i < rooms.Count; i++)
            {
                var tile_container_id = rooms[i].pTileContainerID;

                // add door that has dont lock each with
                if (!data.ContainsLockForTileContainer(tile_container_id))
                {
                    data.AddDoor(new LockKeyData(tile_container_id));
                }
            }
        }
        //-------------------------------------------------------------------
    }
}
