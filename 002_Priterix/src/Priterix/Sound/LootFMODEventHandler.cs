/*
 * Starts and stops the looping shrine sound through the inherited pSoundEmitter, using one event
 * path for both calls so the stop matches the start.
 */
using UnityEngine;

namespace Priterix.Sound
{
    public class LootFMODEventHandler : Valrarel.FMOD.FMODEventHandlerComponent
    {
        public void FMODEvent_ShrineLoopStart()
        {
            this.pSoundEmitter.Play(0, "event:/Items/Loot/Shrine Loop", false, null);
        }

        public void FMODEvent_ShrineLoopStop()
        {
            this.pSoundEmitter.StopEvent("event:/Items/Loot/Shrine Loop");
        }
    }
}
