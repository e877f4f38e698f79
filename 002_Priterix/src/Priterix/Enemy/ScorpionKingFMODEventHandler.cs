/*
 * Plays the Scorpion King's FMOD events by path through the inherited sound emitter, with one
 * method per event. ScorpionKing.OnHitAndDie calls the hit voice method.
 */
using UnityEngine;
using Priterix.Character;
using Valrarel.FMOD;

namespace Priterix.Enemy
{
    public class ScorpionKingFMODEventHandler :EnemiesFMODEventHandler
    {
        /// <summary>
        /// Every Play call here passes index 0, so all these events use the same emitter slot.
        /// </summary>
        public void FMODEvent_ScorpionKingMeleeAttack()
        {
            pSoundEmitter.Play(0, "event:/Characters/Enemies/Boss/Scorpion King/Scorpion King Attack Start");
        }
        public void FMODEvent_ScorpionKingAppearingAttack()
        {
            pSoundEmitter.Play(0, "event:/Characters/Enemies/Boss/Scorpion King/Scorpion King Appearing Attack");
        }
        public void FMODEvent_ScorpionKingDisappearing()
        {
            pSoundEmitter.Play(0, "event:/Characters/Enemies/Boss/Scorpion King/Scorpion King Disappearing");
        }
        public void FMODEvent_ScorpionKingPoisonShotStart()
        {
            pSoundEmitter.Play(0, "event:/Characters/Enemies/Boss/Scorpion King/Scorpion King Poison Shot Start");
        }
        public void FMODEvent_ScorpionKingPoisonShot()
        {
            pSoundEmitter.Play(0, "event:/Characters/Enemies/Boss/Scorpion King/Scorpion King Poison Shot");
        }
        public void FMODEvent_ScorpionKingAppearNormal()
        {
            pSoundEmitter.Play(0, "event:/Characters/Enemies/Boss/Scorpion King/Scorpion King Normal Appear");
        }
        public void FMODEvent_ScorpionKingUndergroundMove()
        {
            pSoundEmitter.Play(0, "event:/Characters/Enemies/Boss/Scorpion King/Scorpion King Ground Move");
        }
        public void FMODEvent_ScorpionKingEggThrow()
        {
            pSoundEmitter.Play(0, "event:/Characters/Enemies/Boss/Scorpion King/Scorpion King Egg Throw");
        }
        public void FMODEvent_ScorpionKingStingerAttackStart()
        {
            pSoundEmitter.Play(0, "event:/Characters/Enemies/Boss/Scorpion King/Scorpion King Stinger Attack Start");
        }
        public void FMODEvent_ScorpionKingStingerAttackSolo()
        {
            pSoundEmitter.Play(0, "event:/Characters/Enemies/Boss/Scorpion King/Scorpion King Stinger Solo");
        }
        public void FMODEvent_ScorpionKingSummoningRise()
        {
            pSoundEmitter.Play(0, "event:/Characters/Enemies/Boss/Scorpion King/Scorpion King Summoning Rise");
        }
        /// <summary>
        /// Unlike the others, this uses PlayOneShot rather than Play on slot 0.
        /// </summary>
        public void FMODEvent_ScorpionKingHitVoice()
        {
            pSoundEmitter.PlayOneShot("event:/Characters/Enemies/Boss/Scorpion King/Scorpion King Hit Voice");
        }
    }
}
