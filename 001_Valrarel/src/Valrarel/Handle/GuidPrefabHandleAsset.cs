using UnityEngine;

namespace Valrarel.Handle
{
    /// <summary>
    /// A inventory item which its prefab instance must have an <see cref="IGuidSet"/> component to set its GUID.
    /// </summary>
    public class GuidPrefabHandleAsset : PrefabHandle
    {
        public override GameObject ForceClonePrefab()
        {
            GameObject instance = base.ForceClonePrefab();
            if (instance == null)
            {
                return null;
            }
            // copy the GUID from 'this' and 'base' (GuidSet) to the prefab's 'GuidSet'
            IGuidSet[] guid_set_components = instance.GetComponents<IGuidSet>();
            if (guid_set_components.Length > 0)
            {
                for (int i = 0; i < guid_set_components.Length; i++)
                {
                    guid_set_components[i].SetGuid(pGUID);
                }
            }
            else
            {
                Debug.LogWarning("No IGuidSet found on '" + instance.name + "'", this);
            }
            return instance;
        }
    }
}
