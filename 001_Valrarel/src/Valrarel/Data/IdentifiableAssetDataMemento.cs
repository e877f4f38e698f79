/*
 * Stores an IdentifiableAsset by GUID plus a memento of its marked members. Restoring ignores any
 * given target and looks the asset up in the singleton collection manager. It then writes the
 * stored member values onto that shared asset instance.
 */
using System;

namespace Valrarel.Data
{
    [Serializable]
    public class IdentifiableAssetDataMemento : DataMementoBase
    {
        public string pAssetGUID { get; private set; }
        public DataMementoBase pInnerValues { get; private set; }

        protected override bool TryGetValue ( ref object target, bool callback )
        {
            target = IdentifiableAssetCollectionManagerComponent.sSingleton.GetAsset ( pAssetGUID );
            ToObject ( pInnerValues, target, callback );
            return true;
        }

        protected override void SetValue ( object value, bool clone_values_if_possible, bool callback )
        {
            pAssetGUID = (value as IdentifiableAsset).pGUID;
            pInnerValues = CustomClassDataMemento.CreateCustomClassDataMemento ( value, clone_values_if_possible, callback );
        }
    }
}
