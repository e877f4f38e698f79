/*
 * Void callback shape taking the ShrineEffect that was modified.
 */
using UnityEngine;

namespace Priterix.Shrines
{
    public delegate void ShrineEffectModifiedDelegate(ShrineEffect effect);
}
