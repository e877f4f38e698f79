/*
 * Lists how a modifier changes a stat: adding, multiplying or clamping.
 */
using UnityEngine;

namespace Valrarel.Data
{
    public enum StatModifierType
    {
        Additive,
        Multiplying,
        MinClamp,
        MaxClamp,
    }
}
