/*
 * Pairs a PrefabHandle with a bool, as a concrete subclass so Unity can serialize it.
 */
using Valrarel.Data;
using Valrarel.Handle;
using UnityEngine;

namespace Priterix.Stat
{
    [System.Serializable]
    public class HandleBoolPair : Valrarel.Pair<PrefabHandle, bool>
    {
    }
}
