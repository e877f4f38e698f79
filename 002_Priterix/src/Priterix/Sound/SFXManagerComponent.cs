/*
 * Toggles the pause state of sound. Entering pause starts the UI pause event and sets its Pause
 * parameter to 0. Leaving pause only sets the parameter to 1 and starts nothing. The last instance
 * to run Awake becomes sSingleton.
 */
using UnityEngine;

namespace Priterix.Sound
{
    public class SFXManagerComponent : Valrarel.FMOD.FMODEventHandlerComponent
    {
        public static SFXManagerComponent sSingleton { get; private set; }

        private void Awake()
        {
            sSingleton = this;
        }

        public void FMODEvent_OnEnterPauseMusicAndSFX()
        {
            pSoundEmitter.Play(0, "event:/UI/Pause", false, null);
            pSoundEmitter.SetParameterValue(0, "Pause", 0f);
        }

        public void FMODEvent_OnExitPauseMusicAndSFX()
        {
            pSoundEmitter.SetParameterValue(0, "Pause", 1f);
        }
    }
}
