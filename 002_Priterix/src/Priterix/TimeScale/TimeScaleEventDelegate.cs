/*
 * Void callback shape receiving the TimeScaleHandle an event concerns.
 */
using UnityEngine;

namespace Priterix.TimeScale
{
    public delegate void TimeScaleEventDelegate(TimeScaleHandle handle);
}
