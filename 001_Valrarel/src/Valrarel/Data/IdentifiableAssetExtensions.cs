/*
 * Collects the GUIDs of a list of identifiable assets into an array in the same order, e.g. three
 * assets give a three-element array.
 */
using System.Collections.Generic;

namespace Valrarel.Data
{
    public static class IdentifiableAssetExtensions
    {
        public static string[] GetGuids<T> (this List<T> identifiable_assets) where T:IdentifiableAsset
        {
            string[] guids = new string[identifiable_assets.Count];
            for ( int i = 0; i < identifiable_assets.Count; i++ )
            {
                guids[i] = identifiable_assets[i].pGUID;
            }
            return guids;
        }
    }
}
