/*
 * Plays item pickup and divine relic sounds through the inherited pSoundEmitter. Grabs and the
 * sword fall are one-shots, while the electric shock is started by one method and keeps going
 * until the stop method passes the same event path to StopEvent.
 */
using Valrarel.FMOD;
using FMODUnity;
using UnityEngine;

namespace Priterix.Sound
{
    public class ItemsFMODEventHandler : FMODEventHandlerComponent
    {
        public void FMODEvent_ItemGrab()
        {
            pSoundEmitter.PlayOneShot("event:/Items/Item Grab");
        }

        public void FMODEvent_SchematicGrab()
        {
            pSoundEmitter.PlayOneShot("event:/Items/Loot/Schematic Grab");
        }

        public void FMODEvent_SwordFall()
        {
            pSoundEmitter.PlayOneShot("event:/Items/Divine Relics/Sword Fall");
        }

        public void FMODEvent_ElectricShockStart()
        {
            pSoundEmitter.Play(0, "event:/Items/Divine Relics/Electric Shock", false, null);
        }

        public void FMODEvent_ElectricShockStop()
        {
            pSoundEmitter.StopEvent("event:/Items/Divine Relics/Electric Shock");
        }
    }
}
