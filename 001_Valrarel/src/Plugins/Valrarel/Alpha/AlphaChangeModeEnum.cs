/*
 * Defines fade directions for transparency changes.
 */
using UnityEngine;

namespace Plugins.Valrarel.Alpha
{
    public enum AlphaChangeModeEnum
    {
        /// <summary>
        /// Value 0, so unassigned fields default to no fading.
        /// </summary>
        NONE,
        FADE_OUT,
        FADE_IN
    }
}
