/*
 * Plays the sounds for loot chests, shrines, health globes, doors, an explosive mushroom, a
 * summoning ritual and a boss egg, each public method naming one FMOD event by its path. One-shot
 * sounds are fired and left alone. Each loop has a start method that plays the event through the
 * inherited pSoundEmitter and a matching stop method that passes the same path to StopEvent, so
 * the loop keeps sounding until its stop method is called. Paired path strings must stay
 * identical.
 */
using UnityEngine;

namespace Priterix.Sound
{
    public class GenericFMODEventHandler : Valrarel.FMOD.FMODEventHandlerComponent
    {
        public void FMODEvent_SmallChestOpen()
        {
            // Unlike the other methods, this one goes through the static FMODUtility helper rather
            // than pSoundEmitter and passes this object's transform with the event path; the
            // greater chest below does the same.
            Valrarel.Utilities.FMODUtility.PlayFMODOneShot(transform, "event:/Items/Loot/Small Chest Open");
        }

        public void FMODEvent_GreaterChestOpen()
        {
            Valrarel.Utilities.FMODUtility.PlayFMODOneShot(transform, "event:/Items/Loot/Greater Chest Open");
        }

        /// <summary>
        /// Shares its path with FMODEvent_ShrineLoopStop below; editing one string without the
        /// other leaves the stop call aimed at a different event.
        /// </summary>
        public void FMODEvent_ShrineLoopStart()
        {
            this.pSoundEmitter.Play(0, "event:/Items/Loot/Shrine Loop", false, null);
        }

        public void FMODEvent_ShrineLoopStop()
        {
            this.pSoundEmitter.StopEvent("event:/Items/Loot/Shrine Loop");
        }

        public void FMODEvent_HealthGlobeDrink()
        {
            this.pSoundEmitter.PlayOneShot("event:/Potion/Health Globe Drink");
        }

        public void FMODEvent_DivineRelicDoor(object sender, object parameter)
        {
            this.pSoundEmitter.PlayOneShot("event:/Objects/Doors/Divine Relic/Divine Relic Door");
        }

        public void FMODEvent_ExplosiveMushroomBlast()
        {
            this.pSoundEmitter.PlayOneShot("event:/Objects/Hazard/Explosive Mushroom/Explosive Mushroom Blast");
        }

        public void FMODEvent_CaveDoorOpen()
        {
            this.pSoundEmitter.PlayOneShot("event:/Objects/Doors/Cave/Cave Door Open");
        }

        public void FMODEvent_ChallengeDoorOpen()
        {
            this.pSoundEmitter.PlayOneShot("event:/Objects/Doors/Challenge Door");
        }

        /// <summary>
        /// The cave door uses a loop plus separate open and close one-shots, so stopping the loop
        /// and playing the close are two independent calls.
        /// </summary>
        public void FMODEvent_CaveDoorLoop()
        {
            this.pSoundEmitter.Play(0, "event:/Objects/Doors/Cave/Cave Door Loop", false, null);
        }

        public void FMODEvent_CaveDoorLoopStop()
        {
            this.pSoundEmitter.StopEvent("event:/Objects/Doors/Cave/Cave Door Loop");
        }

        public void FMODEvent_CaveDoorClose()
        {
            this.pSoundEmitter.PlayOneShot("event:/Objects/Doors/Cave/Cave Door Close");
        }

        public void FMODEvent_SummoningRitualLoopStart()
        {
            this.pSoundEmitter.Play(0, "event:/In Run Events/Summoning Ritual/Summoning Loop", false, null);
        }

        public void FMODEvent_SummoningRitualLoopStop()
        {
            this.pSoundEmitter.StopEvent("event:/In Run Events/Summoning Ritual/Summoning Loop");
        }

        public void FMODEvent_BossDoorOpen()
        {
            this.pSoundEmitter.PlayOneShot("event:/Objects/Doors/Boss Door/Cave Boss Door");
        }

        public void FMODEvent_ScorpionKingEggBreak()
        {
            this.pSoundEmitter.Play(0, "event:/Characters/Enemies/Boss/Scorpion King/Egg Break", false, null);
        }
    }
}
