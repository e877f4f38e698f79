/*
 * Declares an asset type with no members of its own beyond IdentifiableAsset.
 */
using Valrarel.Data;
using UnityEngine;

namespace Priterix.LevelGeneration
{
    public class TileContainerTagAsset : IdentifiableAsset
    {
    }
}
