/*
 * ScriptableObject carrying a GUID string that AssetCreated assigns and that serves as its key in
 * collections; its attribute makes mementos store it by GUID plus its own marked members.
 */
using System;
using UnityEngine;
using Valrarel.Inspector;

namespace Valrarel.Data
{
    [CustomDataMemento ( typeof (IdentifiableAssetDataMemento) )]
    public class IdentifiableAsset : ScriptableObject, IAssetModificationCallbackReciever
    {
        [GUIDPropertyDrawer]
        [SerializeField]
        private string guid_;

        public string pGUID { get { return guid_; } }
        
        public void AssetCreated () 
        {
            UpdateGUID ();
        }

        public void AssetImported () 
        {
        }

        public void UpdateGUID ( )
		{
			guid_ = Guid.NewGuid ().ToString ();
		}
    }
}
