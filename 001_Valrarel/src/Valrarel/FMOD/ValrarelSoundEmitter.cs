/*
 * Drives the FMOD StudioEventEmitter components on its own GameObject by index, plays and stops
 * events on them, and tells callers when an event ends. Initialize, run from Awake, captures the
 * emitters and one stop-callback slot per emitter; the other methods index these arrays, so
 * Initialize must run first. Update polls every kDisableStopedEventsDelay seconds, disables
 * emitters whose event ended on its own, and raises their callback with is_aborted false, while a
 * stop or restart raises it with true. Raising a callback empties its slot, so each registered
 * callback fires at most once.
 */
using UnityEngine;
using System;
using Text = System.Text;

namespace Valrarel.FMOD
{
    public class ValrarelSoundEmitter : MonoBehaviour
    {
        const string kLogName = "ValrarelSoundEmitter";
        /// <summary>
        /// Seconds between polls for emitters that have stopped playing.
        /// </summary>
        const float kDisableStopedEventsDelay = 0.25f;

        // ----------------------------------------------------------------------------------------------------------------
        FMODUnity.StudioEventEmitter[] emitters_;
        FMODEventStoppedDelegate[] emitters_on_stopped_;
        float timer_;



        // ----------------------------------------------------------------------------------------------------------------
        #region MonoBehaviour events
        void Awake()
        {
            Initialize();
        }

        void Update()
        {
            timer_ += Time.deltaTime2;
            // Subtracting the period keeps the overshoot, so 0.27 becomes 0.02. Only one poll runs
            // per frame, however long the frame was.
            if (timer_ > kDisableStopedEventsDelay)
            {
                DisableStopedEmitters();
                timer_ -= kDisableStopedEventsDelay;
            }
        }
        #endregion // MonoBehaviour events

        // ----------------------------------------------------------------------------------------------------------------
        public void Initialize()
        {
            // A random starting phase spreads the polls of emitters initialized in the same frame
            // over different frames.
            timer_ = UnityEngine.Random.Range(0, kDisableStopedEventsDelay);
            // Emitter index N refers to the N-th StudioEventEmitter returned here, in
            // GetComponents order.
            emitters_ = GetComponents<FMODUnity.StudioEventEmitter>();
            emitters_on_stopped_ = new FMODEventStoppedDelegate[emitters_.Length];
        }

        /// <summary>
        /// Returns the emitter used, or null after logging when the index is invalid.
        /// </summary>
        public FMODUnity.StudioEventEmitter Play(int emitter_index, string event_path, bool start_only_if_event_changed = false, FMODEventStoppedDelegate on_stopped_callback = null)
        {
            if (CheckEmitterExistance(emitter_index))
            {
                var emitter = emitters_[emitter_index];

                // Re-enables an emitter that DisableStopedEmitters turned off.
                emitter.enabled = true;
                bool play_already = emitter.IsPlaying() && emitter.Event == event_path;
                // Restarts unless the caller wants a change only and the same path is already
                // playing. On restart the old callback is raised as aborted and then replaced.
                // When the event keeps playing, the new callback is added to the existing one, so
                // both fire when it ends.
                if (false == start_only_if_event_changed || false == play_already)
                {
                    emitter.Stop();
                    RaiseEmitterOnStopped(emitter_index, true);
                    emitter.ClearCache();
                    emitter.Event = event_path;
                    emitter.Play();
                    UpdateEmitterOnStoppedCallback(emitter_index, false, on_stopped_callback);
                }
                else
                {
                    UpdateEmitterOnStoppedCallback(emitter_index, true, on_stopped_callback);
                }
                return emitter;
            }
            return null;
        }

        public void PlayOneShot(string event_path)
        {
            Utilities.FMODUtility.PlayFMODOneShot(this, event_path);
        }

        public void PlayOneShotAttached(string event_path)
        {
            Utilities.FMODUtility.PlayFMODOneShotAttached(this, event_path);
        }

        public void StopAllEmitters()
        {
            for (int emitter_index = 0; emitter_index < emitters_.Length; ++emitter_index)
            {
                StopEmitter(emitter_index);
            }
        }

        /// <summary>
        /// Returns the path of the event it stopped, or null when the index is invalid or nothing
        /// was playing. The emitter stays enabled until the next poll disables it, and that poll
        /// fires nothing because the slot was already emptied.
        /// </summary>
        public string StopEmitter(int emitter_index)
        {
            if (CheckEmitterExistance(emitter_index))
            {
                var emitter = emitters_[emitter_index];
                if (emitter.IsPlaying())
                {
                    emitter.Stop();
                    RaiseEmitterOnStopped(emitter_index, true);
                    return emitter.Event;
                }
                else
                {
                    return null;
                }
            }
            return null;
        }

        /// <summary>
        /// Stops only the first emitter found playing this path; a warning is logged when none
        /// plays it.
        /// </summary>
        public void StopEvent(string event_path)
        {
            int emitter_index = CheckEmitterIndexPlaying(event_path);
            if (emitter_index != -1)
                StopEmitter(emitter_index);
        }

        public void SetParameterValue(int emitterIndex, string paramName, float value)
        {
            if (CheckEmitterExistance(emitterIndex))
            {
                var emitter = emitters_[emitterIndex];
                emitter.SetParameter(paramName, value);
            }
        }
        #region EventReçievers
        /// <summary>
        /// Its void (object, object) shape is the one CheckTargetMethod_Legacy accepts, so a
        /// ValrarelEventTarget can call it.
        /// </summary>
        public void StopAllEmitters_EventHandler(System.Object sender, System.Object parameters)
        {
            StopAllEmitters();
        }
        #endregion // EventReçievers



        // ----------------------------------------------------------------------------------------------------------------
        #region Internal Functions
        void RaiseEmitterOnStopped(int emitter_index, bool is_aborted)
        {
            // The callback receives this emitter, the index, the emitter's current event path and
            // whether the stop was forced; the slot is cleared afterwards.
            var on_stopped = emitters_on_stopped_[emitter_index];
            if (on_stopped != null)
            {
                on_stopped(this, emitter_index, emitters_[emitter_index].Event, is_aborted);
            }
            UpdateEmitterOnStoppedCallback(emitter_index, false, null);
        }

        void UpdateEmitterOnStoppedCallback(int emitter_index, bool append, FMODEventStoppedDelegate callback)
        {
            // Append combines delegates with +=. A null callback keeps the slot in append mode and
            // clears it in replace mode.
            if (append)
                emitters_on_stopped_[emitter_index] += callback;
            else
                emitters_on_stopped_[emitter_index] = callback;
        }

        void DisableStopedEmitters()
        {
            for (int emitter_index = 0; emitter_index < emitters_.Length; ++emitter_index)
            {
                var emitter = emitters_[emitter_index];
                // Only enabled emitters that are no longer playing count, so each natural end is
                // reported once, and disabled emitters are skipped on later polls.
                if (emitter.enabled && emitter.IsPlaying() == false)
                {
                    emitter.enabled = false;
                    RaiseEmitterOnStopped(emitter_index, false);
                }
            }
        }

        int CheckEmitterIndexPlaying(string event_path)
        {
            for (int i = 0; i < emitters_.Length; ++i)
            {
                // Returns the first match in index order.
                if (emitters_[i].Event == event_path && emitters_[i].IsPlaying())
                    return i;
            }

            var text_builder = new Text.StringBuilder();
            text_builder.Append("No FMOD emitter Playing '");
            text_builder.Append(event_path);
            text_builder.Append("'");
            Debug.LogWarning(text_builder.ToString(), this);

            return -1;
        }

        bool CheckEmitterExistance(int emitter_index)
        {
            // Even don't exist some emitters
            if (emitter_index < 0 || emitters_.Length <= emitter_index || emitters_[emitter_index] == null)
            {
                var text_builder = new Text.StringBuilder();
                text_builder.Append("FMOD emitter #");
                text_builder.Append(emitter_index);
                text_builder.Append(" not exist!");
                Debug.LogError(text_builder.ToString(), this);
                return false;
            }
            return true;
        }
        #endregion
    }
}
