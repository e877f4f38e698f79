/*
 * Void callback shape that receives a target Transform.
 */
using UnityEngine;

namespace Priterix.VFX.Throw
{
    public delegate void ThrowEffectDelegate(Transform target);
}
