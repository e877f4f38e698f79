/*
 * Animates a time-scale handle's values over a fixed duration. The pushed event records the start
 * time and enables updates. Each frame, curve values sampled at elapsed time over duration are
 * written into the handle's data, and the handle is popped once the duration has passed.
 */
using UnityEngine;

namespace Priterix.TimeScale
{
    public class TimeHandleShrinkComponent : MonoBehaviour
    {
        [SerializeField]
        TimeScaleHandle handle_;
        [SerializeField]
        float duration_;
        [SerializeField]
        TimeType duration_time_type_ = TimeType.Game;
        [SerializeField]
        AnimationCurve[] curve_;
        float start_time_;

        public void HandlePushed_EventHandler(object sender, object parameter)
        {
            start_time_ = Time.GetTimeData(duration_time_type_).pTime;
            enabled = true;
        }

        public void HandlePopped_EventHandler(object sender, object parameter)
        {
            enabled = false;
        }

        void Update()
        {
            float time = Time.GetTimeData(duration_time_type_).pTime - start_time_;
            if(time > duration_)
            {
                handle_.Pop();
            }
            else
            {
                for (int i = 0; i < handle_.pTimeDatas.Length; i++)
                {
                    // Curves cycle by index: with 3 data entries and 2 curves, entry 2 uses curve
                    // 0.
                    handle_.pTimeDatas[i].value_ = curve_[i % curve_.Length].Evaluate(time / duration_);
                }
            }
        }
    }
}
