/*
 * Plays the cues of the lady and tiger in-run event through the inherited pSoundEmitter. The rock
 * button, opening, negative and reward-get cues are one-shots. The reward loop runs from
 * FMODEvent_RewardLoop until FMODEvent_RewardLoopStop stops the same path.
 */
using UnityEngine;

namespace Priterix.Sound
{
    public class LadyAndTigerFMODEventHandler : Valrarel.FMOD.FMODEventHandlerComponent
    {
        public void FMODEvent_RockButton(object sender, object parameter)
        {
            this.pSoundEmitter.PlayOneShot("event:/In Run Events/Lady And Tiger/Rock Button");
        }

        public void FMODEvent_Openning()
        {
            this.pSoundEmitter.PlayOneShot("event:/In Run Events/Lady And Tiger/Openning");
        }

        public void FMODEvent_Negative()
        {
            this.pSoundEmitter.PlayOneShot("event:/In Run Events/Lady And Tiger/Negative");
        }

        /// <summary>
        /// Started with Play rather than PlayOneShot so that FMODEvent_RewardLoopStop can end it
        /// later by the same path.
        /// </summary>
        public void FMODEvent_RewardLoop()
        {
            this.pSoundEmitter.Play(0, "event:/In Run Events/Lady And Tiger/Reward Loop", false, null);
        }

        public void FMODEvent_RewardLoopStop()
        {
            this.pSoundEmitter.StopEvent("event:/In Run Events/Lady And Tiger/Reward Loop");
        }

        public void FMODEvent_RewardGet()
        {
            this.pSoundEmitter.PlayOneShot("event:/In Run Events/Lady And Tiger/Reward Get");
        }
    }
}
