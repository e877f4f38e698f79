/*
 * On Start, asks the serialized FMOD event handler to play its freeze effect event.
 */
using UnityEngine;

namespace Priterix.Player {
    public class PlayerCorruptionEffect: MonoBehaviour {

        [SerializeField]
        PlayerFMODEventHandler player_fmod_event_handler_;

        private void Start()
        {
            player_fmod_event_handler_.FMODEvent_FreezEffect();
        }
    }
}
