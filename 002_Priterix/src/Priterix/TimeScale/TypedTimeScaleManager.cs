/*
 * Drives temporary slow-downs ("shrinks") of one time type's scale. ShrinkTime and ForceShrinkTime
 * set the parameters and start a state machine that each call to Update moves through three
 * stages: LeadIn lerps toward the target, Shrinked holds for a span of game time, and LeadOut
 * lerps back to the saved scale. ShrinkTimeInstantly instead multiplies the scale at once and
 * restores it from a coroutine, run on the time-scale manager, after WaitForSeconds. While a
 * shrink is running, ChangeTimeScale only records the scale to restore afterwards.
 */
using UnityEngine;

namespace Priterix.TimeScale
{
    public class TypedTimeScaleManager
    {
        /// <summary>
        /// Each lerp stops once it is within 0.1 of its goal and snaps to it; a smaller value gives
        /// a longer tail of frames.
        /// </summary>
        const float epsilon = 0.1f;
        public TimeType pTimeType { get; private set; }
        TimeScaleManagerStates currentState;
        bool is_in_shrink_time_ = false;
        float shrink_time_start_time_;
        
        float leadInSpeed;
        float leadOutSpeed;

        float shrink_time_duration_;
        float shrink_time_end_time_;
        float time_scale_wihtout_shrink_time_ = 1.0f;
        /// <summary>
        /// The minimum game time that must pass after the last shrink ended before a new one may
        /// start. ForceShrinkTime ignores it.
        /// </summary>
        float shrink_time_gap_ = 0.02f;
        float targetTimeScale;
        bool enabled_ = false;

        public TypedTimeScaleManager(TimeType time_type) => pTimeType = time_type;

        private enum TimeScaleManagerStates
        {
            Disabled,
            LeadIn,
            Shrinked,
            LeadOut
        }

        void Enable()
        {
            enabled_ = true;
            is_in_shrink_time_ = true;
            currentState = TimeScaleManagerStates.LeadIn;
        }
        void Disable()
        {
            enabled_ = false;
            is_in_shrink_time_ = false;
            // The shrink methods measure their gap check from the end time recorded here.
            shrink_time_end_time_ = Time.pGame.pTime;
        }

        public void Initialize()
        {
            Disable();
            is_in_shrink_time_ = false;
        }

        public void ChangeTimeScale(float time_scale)
        {
            // During a shrink the state machine owns the scale, so the new value is kept and
            // restored at lead-out.
            if (is_in_shrink_time_)
            {
                time_scale_wihtout_shrink_time_ = time_scale;
            }
            else
            {
                Time.GetTimeData(pTimeType).pTimeScale = time_scale;
            }
        }

        public void ShrinkTimeInstantly(
            float shrink_time_time = 0.04f,
            float shrink_time_factor = 0
            )
        {
            // Ignored while another shrink is running, or within the gap after the last one ended.
            if (is_in_shrink_time_) return;
            if (Time.pGame.pTime - shrink_time_end_time_ >= shrink_time_gap_)
            {
                time_scale_wihtout_shrink_time_ = Time.GetTimeData(pTimeType).pTimeScale;
                Enable();
                // Enable selects LeadIn, so the state is set to Disabled right afterwards. Update
                // then leaves the scale alone, and only the coroutine restores it.
                currentState = TimeScaleManagerStates.Disabled;
                shrink_time_start_time_ = Time.pGame.pTimeScale;
                shrink_time_duration_ = shrink_time_time;
                // The default factor of 0 freezes this time type until the coroutine fires.
                Time.GetTimeData(pTimeType).pTimeScale *= shrink_time_factor;

                TimeScaleManagerComponent.sSingleton.StartCoroutine(ReturnToNormalTimeScaleAfterTime(shrink_time_time));
            }
            else
            {
                return;
            }
        }

        public void ShrinkTime(
            float targetTimeScale = 0.1f,
            float LeadInSpeed = 0.2f,
            float ShrinkedDuration = 0.015f,
            float LeadOutSpeed = 0.2f
            )
        {
            if (is_in_shrink_time_) return;
            if (Time.pGame.pTime - shrink_time_end_time_ < shrink_time_gap_)
            {
                return;
            }
            time_scale_wihtout_shrink_time_ = Time.GetTimeData(pTimeType).pTimeScale;
            leadInSpeed = LeadInSpeed;
            shrink_time_duration_ = ShrinkedDuration;
            leadOutSpeed = LeadOutSpeed;
            this.targetTimeScale = targetTimeScale;
            Enable();
        }
        public void ForceShrinkTime(
            float targetTimeScale = 0,
            float LeadInSpeed = 0.08f,
            float ShrinkedDuration = 0.05f,
            float LeadOutSpeed = 0.09f
            )
        {
            // Unlike ShrinkTime, this skips the running and gap checks and restores the scale to 1
            // rather than to the current scale.
            time_scale_wihtout_shrink_time_ = 1.0f;
            leadInSpeed = LeadInSpeed;
            shrink_time_duration_ = ShrinkedDuration;
            leadOutSpeed = LeadOutSpeed;
            this.targetTimeScale = targetTimeScale;
            Enable();
        }

        public void Update()
        {
            if (enabled_)
            {
                switch (currentState)
                {
                    case TimeScaleManagerStates.Disabled:
                        break;
                    case TimeScaleManagerStates.LeadIn:
                        
                        // Each call lerps by a fixed fraction, so the approach is stepped per
                        // call. From 1 toward 0.1 at 0.2, the scale goes 0.82, then 0.676, and so
                        // on, and snaps after about 10 calls.
                        Time.GetTimeData(pTimeType).pTimeScale = Mathf.Lerp(Time.GetTimeData(pTimeType).pTimeScale, targetTimeScale, leadInSpeed);
                        if (Mathf.Abs(Time.GetTimeData(pTimeType).pTimeScale - targetTimeScale) <= epsilon)
                        {
                            Time.GetTimeData(pTimeType).pTimeScale = targetTimeScale;
                            currentState = TimeScaleManagerStates.Shrinked;
                            shrink_time_start_time_ = Time.pGame.pTime;
                        }
                        break;
                    case TimeScaleManagerStates.Shrinked:
                        // The hold is timed in game time, measured from the moment LeadIn reached
                        // the target.
                        if (Time.pGame.pTime > shrink_time_start_time_ + shrink_time_duration_)
                        {
                            currentState = TimeScaleManagerStates.LeadOut;
                        }
                        break;
                    case TimeScaleManagerStates.LeadOut:
                        Time.GetTimeData(pTimeType).pTimeScale = Mathf.Lerp(Time.GetTimeData(pTimeType).pTimeScale, time_scale_wihtout_shrink_time_, leadOutSpeed);
                        if (Mathf.Abs(Time.GetTimeData(pTimeType).pTimeScale - time_scale_wihtout_shrink_time_) <= epsilon)
                        {
                            Time.GetTimeData(pTimeType).pTimeScale = time_scale_wihtout_shrink_time_;
                            currentState = TimeScaleManagerStates.Disabled;
                            Disable();
                        }
                        break;
                    default:
                        break;
                }
            }
        }

        System.Collections.IEnumerator ReturnToNormalTimeScaleAfterTime(float time)
        {
            yield return new WaitForSeconds(time);
            Time.GetTimeData(pTimeType).pTimeScale = time_scale_wihtout_shrink_time_;
            Disable();
        }
    }
}
