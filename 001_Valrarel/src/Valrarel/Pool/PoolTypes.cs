/*
 * Callback signature for events on a pooled object component.
 */
using UnityEngine;

namespace Valrarel.Pool
{
    public delegate void PooledObjectEventDelegate(PooledObjectComponent pooled_object);
}
