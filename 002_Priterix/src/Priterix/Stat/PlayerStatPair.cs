/*
 * Concrete, serializable pairing of a StatEnum with its StatAssetBase.
 */
using UnityEngine;

using Valrarel.Data;

namespace Priterix.Stat
{
    [System.Serializable]
    public class PlayerStatPair : Valrarel.Pair<StatEnum, StatAssetBase>
    {
    }
}
