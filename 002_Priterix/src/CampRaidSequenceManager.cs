/*
 * Exposes SlowTime, which calls Push on the serialized time scale handle.
 */
using UnityEngine;
using Priterix.TimeScale;

public class CampRaidSequenceManager : MonoBehaviour
{
    [SerializeField]
    float time_scale_;
    [SerializeField]
    float duration_;
    [SerializeField]
    TimeScaleHandle time_handle_;


    public void SlowTime()
    {
        time_handle_.Push();
    }

}
