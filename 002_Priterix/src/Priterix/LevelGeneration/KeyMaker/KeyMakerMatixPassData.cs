/*
 * Pass data for the key maker step. It holds a list of door entries and a list of key entries,
 * each naming a tile container ID, plus the key asset for the finish door. The generator fills the
 * doors through AddDoor, Add appends another instance's lists to these, and the loader later reads
 * pDoors to place door prefabs.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

using Priterix.LevelGeneration.Copenhagen;
using Priterix.Castle;

namespace Priterix.LevelGeneration.KeyMaker
{
    public class KeyMakerMatixPassData : MatrixPassDataBase
    {
        //-------------------------------------------------------------------
        // Serializable
        [SerializeField]
        private List<LockKeyData> doors_;
        [SerializeField]
        private List<LockKeyData> keys_;
        [SerializeField] KeyAsset finish_door_key_;
        //-------------------------------------------------------------------

        //-------------------------------------------------------------------
        // Constructor

        public KeyMakerMatixPassData(KeyAsset finish_door_key_asset)
            : base()
        {
            // Both lists start empty; the finish door key is stored as given.
            finish_door_key_ = finish_door_key_asset;
            doors_ = new List<LockKeyData>();

            keys_ = new List<LockKeyData>();

        }
        //-------------------------------------------------------------------
        // Property
        public List<LockKeyData> pDoors
        {
            get { return doors_; }
        }

        public List<LockKeyData> pKeys
        {
            get { return keys_; }
        }

        public KeyAsset pFinishDoorKey
        {
            get
            {
                return finish_door_key_;
            }
        }
        //-------------------------------------------------------------------
        // Methods

        public override void Add(MatrixPassDataBase operand_b)
        {
            // operand_b must be a KeyMakerMatixPassData. Its lists are appended with duplicates
            // kept, and its finish door key is not taken.
            var data = operand_b as KeyMakerMatixPassData;
            doors_.AddRange(data.doors_);
            keys_.AddRange(data.keys_);
        }

        public void AddDoor(LockKeyData lock_key_data)
        {
            doors_.Add(lock_key_data);
        }

        public void AddKey(LockKeyData lock_key_data)
        {
            keys_.Add(lock_key_data);
        }

        public bool ContainsLockForTileContainer(int tile_container_id)
        {
            // Linear search that returns true when any door entry already names this container;
            // the generator uses it to avoid a second entry for the same room.
            return doors_.Find(door => door.pTileContainerID == tile_container_id) != null;
        }
    }
}
