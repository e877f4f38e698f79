/*
 * Routes sound commands from handler-style methods either to the global MusicManagerComponent
 * singleton or to one assigned ValrarelSoundEmitter, based on is_global_. Play, StopEmitter and
 * SetParameter all address the same emitter_index_ slot, so one instance controls a single
 * channel. The event to play or stop comes from fmod_event_ as a path. Parameter changes use the
 * fixed parameter_name_ and parameter_value_ set on the component.
 */
namespace Assets.Utilities.Tools {
    using UnityEngine;
    using Valrarel.FMOD;
    using Priterix.King;

    public class SoundUtility : MonoBehaviour {

        [SerializeField] [Tooltip("Null if This Is Global")] private ValrarelSoundEmitter valrarel_sound_emitter_;
        /// <summary>
        /// Slot number on the target; the music manager and the local emitter both take it as their
        /// first argument.
        /// </summary>
        [SerializeField] private int emitter_index_;
        [Tooltip("Cant Using Stop Event With This")]
        [SerializeField] private bool is_global_;
        [SerializeField] private FMODEvent fmod_event_;
        /// <summary>
        /// Forwarded unchanged to StartMusic or Play, so the target decides whether to skip a
        /// restart when the same event is already set.
        /// </summary>
        [SerializeField] private bool start_only_if_event_changed_;
        [SerializeField] private string parameter_name_;
        [SerializeField] private float parameter_value_;

        void Play(object sender, object parameter) {
            if (is_global_) {
                MusicManagerComponent.sSingleton.StartMusic(emitter_index_, fmod_event_.GetEventPath(), start_only_if_event_changed_);
            }
            else {
                valrarel_sound_emitter_.Play(emitter_index_, fmod_event_.GetEventPath(), start_only_if_event_changed_);
            }
        }

        void StopEmitter(object sender, object paramter) {
            if (is_global_) {
                MusicManagerComponent.sSingleton.StopMusic(emitter_index_);
            }
            else {
                valrarel_sound_emitter_.StopEmitter(emitter_index_);
            }
        }

        /// <summary>
        /// Unlike the other handlers, this one does not check is_global_ and always goes through
        /// valrarel_sound_emitter_, so it needs an emitter assigned.
        /// </summary>
        void StopEvent(object sender, object paramter) {
            valrarel_sound_emitter_.StopEvent(fmod_event_.GetEventPath());
        }

        void SetParameter(object sender, object parameter) {
            if (is_global_) {
                MusicManagerComponent.sSingleton.SetParameterValue(emitter_index_, parameter_name_, parameter_value_);
            }
            else {
                valrarel_sound_emitter_.SetParameterValue(emitter_index_, parameter_name_, parameter_value_);
            }
        }

    }
}
