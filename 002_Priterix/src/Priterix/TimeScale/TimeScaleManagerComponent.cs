/*
 * Owns the time-scale handle stack. Each frame it resets every per-type target to 1, lets the
 * stack multiply in its handles from offset 0, and writes each result to that time type's scale.
 * Pausing and unpausing push and pop a single serialized pause handle.
 */
using System.Collections.ObjectModel;
using UnityEngine;

namespace Priterix.TimeScale
{
    public class TimeScaleManagerComponent : MonoBehaviour
    {
        public static TimeScaleManagerComponent sSingleton
        {
            get
            {
                TimeScaleManagerComponent singleton_to_return = null;
                // In play mode this returns the instance set in Awake; in the editor it searches
                // the scene on every access.
                if (Application.isPlaying)
                {
                    singleton_to_return = singleton_;
                }
                else
                {
                    singleton_to_return = FindObjectOfType<TimeScaleManagerComponent>();
                }
                return singleton_to_return;
            }
        }
        static TimeScaleManagerComponent singleton_;

        [SerializeField]
        TimeScaleHandle pause_handle_;
        [SerializeField]
        TimeScaleHandleStack handle_stack_;
        float[] targets_timescales_;

        public TimeScaleHandleStack pHandleStack { get => handle_stack_; }
        public ReadOnlyCollection<float> pTargetTimescales { get; private set; }

        void Awake()
        {
            targets_timescales_ = new float[Time.pTypes.Length];
            for (int i = 0; i < targets_timescales_.Length; i++)
            {
                targets_timescales_[i] = 1.0f;
            }
            // A read-only wrapper over the same array, so callers see each frame's recomputed
            // values.
            pTargetTimescales = new ReadOnlyCollection<float>(targets_timescales_);
            singleton_ = this;
        }

        private void Update()
        {
            for (int i = 0; i < targets_timescales_.Length; i++)
            {
                targets_timescales_[i] = 1.0f;
            }
            handle_stack_.CalculateTargetTimescales(0, targets_timescales_);

            for (int i = 0; i < targets_timescales_.Length; i++)
            {
                // Index i is cast back to TimeType, so slot order must match the enum's integer
                // values.
                Time.GetTimeData((TimeType)i).pTimeScale = targets_timescales_[i];
            }
        }

        public void PauseGame()
        {
            pause_handle_.Push();
        }
        public void UnpauseGame()
        {
            pause_handle_.Pop();
        }
    }
}
