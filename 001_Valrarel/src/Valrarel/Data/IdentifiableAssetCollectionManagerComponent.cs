/*
 * Builds a GUID-to-asset index from every collection component on this GameObject and its
 * children, at Awake or Start as initialize_mode_ selects. The index is exposed through a static
 * singleton. Each collection is filled non-recursively because GetComponentsInChildren already
 * returns nested collections, and with duplicate GUIDs the first one found wins.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Valrarel.Utilities;

namespace Valrarel.Data
{
    public class IdentifiableAssetCollectionManagerComponent : MonoBehaviour
    {
        public static IdentifiableAssetCollectionManagerComponent sSingleton { get; private set; }

        [SerializeField]
        private ActivationModeEnum initialize_mode_;

        private Dictionary<string,IdentifiableAsset> assets_;

        private void Awake ()
        {
            if (initialize_mode_ == ActivationModeEnum.AtAwake)
            {
                Initialize ( );
            }
        }

        private void Start ()
        {
            if (initialize_mode_ == ActivationModeEnum.AtStart)
            {
                Initialize ( );
            }
        }

        public void Initialize ()
        {
            // Assigned in Initialize rather than Awake, so under AtStart it stays unset until
            // Start runs; initialising another manager replaces it.
            sSingleton = this;
            IdentifiableAssetCollectionComponent[] collections =  GetComponentsInChildren<IdentifiableAssetCollectionComponent> ( );
            assets_ = new Dictionary<string, IdentifiableAsset> ( );
            for ( int i = 0; i < collections.Length; i++ )
            {
                collections[i].FillTheCollection ( assets_, false );
            }
        }

        /// <summary>
        /// Must follow Initialize, since assets_ is null until then; an unknown GUID is logged and
        /// returns null.
        /// </summary>
        public IdentifiableAsset GetAsset (string guid)
        {
            if (assets_.ContainsKey(guid) == false)
            {
                Debug.LogError ( "Identifiable asset not found in collection! asset guid= '" + guid + "'" );
                return null;
            }

            return assets_[guid];
        }


        public List<T> GetAssetsOfType<T> ()
        {
            List<T> result = new List<T> ( );
            foreach ( KeyValuePair<String, IdentifiableAsset> item in assets_ )
            {
                IdentifiableAsset ident = item.Value;
                if (ident is T)
                {
                    result.Add ( (T)(object)ident );
                }
            }

            return result;
        }
    }

}
