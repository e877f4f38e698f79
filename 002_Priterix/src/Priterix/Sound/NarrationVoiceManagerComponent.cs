/*
 * Plays narration lines one at a time, in the order they were requested. Callers reach the
 * instance through sSingleton and only append event paths to a queue. Each frame, Update drops the
 * current emitter once it has finished, then starts the next queued path through the serialized
 * ValrarelSoundEmitter.
 */
using System.Collections.Generic;
using Valrarel.FMOD;
using FMODUnity;
using UnityEngine;

namespace Priterix.Sound
{
    public class NarrationVoiceManagerComponent : MonoBehaviour
    {
        public static NarrationVoiceManagerComponent sSingleton { get; private set; }
        
        [SerializeField]
        private ValrarelSoundEmitter sound_emiter_;

        private StudioEventEmitter emiter_;
        private List<string> play_queue_;
        
        private void Awake()
        {
            sSingleton = this;

            emiter_ = null;
            play_queue_ = new List<string>();
        }

        /// <summary>
        /// Must run after Awake, which creates the queue; the same path added twice is played
        /// twice.
        /// </summary>
        public void PlayNarrationVoice(string event_path)
        {
            play_queue_.Add(event_path);
        }

        private void Update()
        {
            if (emiter_ != null && emiter_.IsPlaying() == false)
            {
                emiter_ = null;
            }

            // Runs right after the clearing step, so with A and B queued, B starts in the same
            // frame that A is first seen to have stopped.
            if (emiter_ == null && play_queue_.Count > 0)
            {
                string path = play_queue_[0];
                play_queue_.RemoveAt(0);

                emiter_ = sound_emiter_.Play(0, path, false, null);
            }
        }
    }
}
