/*
 * Holds the keys a character has picked up, in a list that may hold the same asset more than once.
 * AddKey appends a key, and GetKey takes out one matching entry, so opening a lock uses up the
 * key.
 */
using UnityEngine;
using System.Collections.Generic;
using Valrarel.Events;

namespace Priterix.LevelGeneration.KeyMaker
{
    //-------------------------------------------------------------------
    public class KeyContainerComponent : MonoBehaviour
    {
        //-------------------------------------------------------------------
        // Data Members
        [SerializeField]
        private List<KeyAsset> keys_;
        //-------------------------------------------------------------------
        // Methods

        void Awake()
        {
            // Awake replaces any serialized list with an empty one, so the container starts with
            // no keys.
            keys_ = new List<KeyAsset>();
        }

        /// <summary>
        /// Removes only the first entry equal to key and returns true; with two copies of one
        /// asset, one is left for a later lock. When nothing matches, it returns false and the list
        /// is unchanged.
        /// </summary>
        public bool GetKey(KeyAsset key)
        {
            // fetch list key for remove
            int index_of_key = -1;
            for (int i = 0; i < keys_.Count; i++)
            {
                if (keys_[i] == key)
                {
                    index_of_key = i;
                    break;
                }
            }

            if (index_of_key != -1)
            {
                keys_.RemoveAt(index_of_key);
                return true;
            }
            return false;
        }

        public void AddKey(KeyAsset key)
        {
            keys_.Add(key);
        }
        //-------------------------------------------------------------------

    }
    //-------------------------------------------------------------------

}
