/*
 * Component whose private (object, object) handlers, the shape CheckTargetMethod_Legacy accepts,
 * forward a preset emitter index, FMOD event and parameter setting to a ValrarelSoundEmitter. The
 * sender and parameter arguments are ignored.
 */
using UnityEngine;

namespace Valrarel.FMOD
{
    public class ValrarelSoundEmitterEventReciever : MonoBehaviour
    {
        [SerializeField] ValrarelSoundEmitter valrarel_sound_emitter_;
        [SerializeField] int emitter_index_;
        [SerializeField] FMODEvent fmod_event_;
        [SerializeField] bool start_only_if_event_changed_;
        [SerializeField] string parameter_name_;
        [SerializeField] float parameter_value_;



        // ------------------------------------------------------------------------------------------
        #region Used For FMODCallback
        private void Play(object sender, object parameter)
        {
            // The path may be null when fmod_event_ is in asset mode without an asset.
            valrarel_sound_emitter_.Play(
                emitter_index_, fmod_event_.GetEventPath(), start_only_if_event_changed_);
        }

        private void StopEmitter(object sender, object paramter)
        {
            valrarel_sound_emitter_.StopEmitter(emitter_index_);
        }

        private void StopEvent(object sender, object paramter)
        {
            valrarel_sound_emitter_.StopEvent(fmod_event_.GetEventPath());
        }

        private void SetParameter(object sender, object parameter)
        {
            // Sets the fixed parameter_name_ to parameter_value_ on the emitter at emitter_index_.
            valrarel_sound_emitter_.SetParameterValue(emitter_index_, parameter_name_, parameter_value_);
        }

        #endregion
    }
}
