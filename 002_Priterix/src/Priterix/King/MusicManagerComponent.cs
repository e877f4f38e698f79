/*
 * Routes music requests to a single sound emitter with several indexed channels, either by direct
 * calls or by Hermes messages sent to the box registered as "MusicManager". Registration with
 * Hermes and the subscription to scene clearing happen in Start, and clearing a scene stops every
 * emitter. The start, stop and parameter methods only forward the emitter index and their
 * arguments to the sound emitter.
 */
using Priterix.GameManager;

namespace Priterix.King
{
    public class MusicManagerComponent : UnityEngine.MonoBehaviour, Valrarel.Messaging.IHermesMessageReciever
    {
        // The emitters of the sound emitter: the level music and the ambience (MusicMatrixPassDataLoader's
        // music and ambient emitters), the event music that events end with "ToEnd" (the literal 2
        // of the other event callers) and the in-game cutscene music.
        public enum MusicChannel
        {
            Level = 0,
            Ambient = 1,
            Event = 2,
            IGCutscene = 3,
        }

        public static MusicManagerComponent sSingleton { get; private set; }
        public MusicManagerComponent()
        {

        }

        void Start()
        {
            Valrarel.Messaging.Hermes.sSingleton.RegisterMessageBox("MusicManager", this);
            GameManagerComponent.sSingleton.OnClearingScene += SSingleton_OnClearingScene;
        }

        private void SSingleton_OnClearingScene()
        {
            sound_emitter_.StopAllEmitters();
        }

        void Awake()
        {
            sSingleton = this;
        }

        /// <summary>
        /// The message contents are an object array whose first element selects the command.
        /// Command 1 starts music with an emitter index, an event path and the only-if-changed
        /// flag. Command 2 stops an emitter and sets the returned name as the message result when
        /// it is not null. Command 4 sets a float parameter by emitter index and name. Any other
        /// command is ignored, and elements of the wrong type make the unboxing casts throw.
        /// </summary>
        public void HermesMessageRecieved(Valrarel.Messaging.HermesMessage message)
        {
            switch ((int)((object[])message.pContents)[0])
            {
                case 1:
                    StartMusic((int)((object[])message.pContents)[1], (string)((object[])message.pContents)[2], (bool)((object[])message.pContents)[3]);
                    break;
                case 2:
                    var emitter_name = StopMusic((int)((object[])message.pContents)[1]);
                    if (emitter_name != null)
                    {
                        message.SetResult(emitter_name);
                    }
                    break;
                case 4:
                    SetParameterValue((int)((object[])message.pContents)[1], (string)((object[])message.pContents)[2], (float)((object[])message.pContents)[3]);
                    break;
            }
        }

        public void StartMusic(int emitter_index, string event_path)
        {
            sound_emitter_.Play(emitter_index, event_path, true);
        }

        public void StartMusic(int emitter_index, string event_path, bool start_only_if_event_changed)
        {
            sound_emitter_.Play(emitter_index, event_path, start_only_if_event_changed);
        }

        /// <summary>
        /// Returns whatever StopEmitter returns; the Hermes stop command forwards this value as its
        /// result only when it is not null.
        /// </summary>
        public string StopMusic(int emitter_index)
        {
            return sound_emitter_.StopEmitter(emitter_index);
        }

        public void SetParameterValue(int emitter_index, string paramName, float value)
        {
            sound_emitter_.SetParameterValue(emitter_index, paramName, value);
        }

        [UnityEngine.SerializeField]
        private Valrarel.FMOD.ValrarelSoundEmitter sound_emitter_;
    };
}
