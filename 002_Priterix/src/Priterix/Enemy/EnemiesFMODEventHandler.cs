/*
 * Turns enemy gameplay moments into FMOD events by sending fixed event paths to the sound emitter
 * inherited from the base component. Each public method plays, one-shots or stops a single path,
 * and no state is kept here. A few methods form start/stop pairs that pass the same path, so both
 * strings must be edited together. CommonHit and MasherGoblin_Hit are the only methods that take
 * input, a DamageEffect, and they filter on it before any sound. FMODEvent_DarkCorpseSpawn alone
 * bypasses the emitter and plays through a static utility at this component's transform.
 */
using Priterix.Effect;
using Priterix.Player;

namespace Priterix.Enemy
{
    /// <summary>
    /// Declares no fields of its own. pSoundEmitter and transform come from the base type, so every
    /// method depends on whatever emitter that base holds at call time.
    /// </summary>
    public class EnemiesFMODEventHandler : Valrarel.FMOD.FMODEventHandlerComponent
    {
        /// <summary>
        /// Picks one hit event for damage whose owner is a player and plays it as a one-shot. The
        /// path depends only on the owner's character, not on the enemy or the damage amount.
        /// Because the method is virtual, a subclass can replace this choice.
        /// </summary>
        public virtual void CommonHit(DamageEffect damage_effect) 
        {
            // An effect owned by anything other than a PlayerBase, or with a null owner, fails the
            // is-test and plays nothing.
            if(damage_effect.GetOwner() is PlayerBase)
            {
                //-- prevent the hit sound when the player get a dot damage
                if(damage_effect.GetDuration() <= 0)
                {
                    // Reads the character of the player that owns the effect through that player's
                    // description.
                    PlayerCharacterEnum player_character = ((PlayerBase)damage_effect.GetOwner()).pPlayerDescription.pPlayerCharacterEnum;
                    
                    // Default path. Every branch below except FATHER assigns this same string, so
                    // only FATHER changes the outcome.
                    string hit_event = "event:/Characters/Enemies/Common Hit";

                    // Traced: DAUGHTER_01, SON_02 and any other value end on Common Hit, while
                    // FATHER switches to John Common Hit. A duration of 0 or less is what lets
                    // this code run, so an effect with duration 3 never reaches here.
                    if (player_character == PlayerCharacterEnum.DAUGHTER_01)
                    {
                        hit_event = "event:/Characters/Enemies/Common Hit";
                    }
                    else if (player_character == PlayerCharacterEnum.FATHER)
                    {
                        hit_event = "event:/Characters/Enemies/John Common Hit";
                    }
                    else if (player_character == PlayerCharacterEnum.SON_02)
                    {
                        hit_event = "event:/Characters/Enemies/Common Hit";
                    }
                    else
                        hit_event = "event:/Characters/Enemies/Common Hit";

                    // Fires the chosen path as a one-shot, and nothing in this class stops it
                    // later.
                    pSoundEmitter.PlayOneShot(hit_event);
                }
            }
        }

        /// <summary>
        /// Passes true as the third argument, the same three-argument form as DarkClaw_Move and
        /// Goblin_Move. No method here calls StopEvent on this path.
        /// </summary>
        public void FMODEvents_GeneralSpawn()
        {
            pSoundEmitter.Play(0, "event:/Characters/Enemies/General Spawn", true);
        }

        /// <summary>
        /// Unlike every other method, this skips pSoundEmitter and hands the transform to a static
        /// helper, so the sound does not go through the component's emitter.
        /// </summary>
        public void FMODEvent_DarkCorpseSpawn()
        {
            Valrarel.Utilities.FMODUtility.PlayFMODOneShot(transform, "event:/Characters/Enemies/Dark Corpse Spawn");
        }

        #region DarkWorm
        public void DarkWorm_Death()
        {
            pSoundEmitter.Play(0, "event:/Characters/Enemies/Dark Worm/Dark Worm Death");
        }
        #endregion

        #region Dark Claw
        public void DarkClaw_Hit()
        {
            pSoundEmitter.Play(0, "event:/Characters/Enemies/Dark Claw/Hit");
        }

        public void DarkClaw_PreAttack()
        {
            
        }

        public void DarkClaw_Attack()
        {
            // Passes 1 as the first argument where most calls pass 0. Goblin_Attack,
            // FMODEvent_Bat_Fly_Start and GoblinQueen_Walk do the same.
            pSoundEmitter.Play(1, "event:/Characters/Enemies/Dark Claw/Attack");
        }

        public void DarkClaw_Death()
        {
            pSoundEmitter.PlayOneShot("event:/Characters/Enemies/Dark Claw/Death");
        }

        public void DarkClaw_Move()
        {
            // Starts the Walk path with the true flag. FMODEvent_DarkClaw_MoveStop stops this same
            // path, so the two strings must be changed together.
            pSoundEmitter.Play(0, "event:/Characters/Enemies/Dark Claw/Walk", true);
        }

        public void FMODEvent_DarkClaw_MoveStop()
        {
            // Stops by path rather than by index, matching the string DarkClaw_Move plays.
            pSoundEmitter.StopEvent("event:/Characters/Enemies/Dark Claw/Walk");
        }

        #endregion

        #region Goblin

        public void Goblin_PreAttack()
        {
            pSoundEmitter.Play(0, "event:/Characters/Enemies/Goblin/Goblin Pre Attack");
        }

        public void Goblin_Death()
        {
            pSoundEmitter.Play(0, "event:/Characters/Enemies/Goblin/Death");
        }
        
        public void Goblin_Attack()
        {
            pSoundEmitter.Play(1, "event:/Characters/Enemies/Goblin/Attack");
        }

        public void Goblin_Move()
        {
            pSoundEmitter.Play(0, "event:/Characters/Enemies/Goblin/Move", true);
        }

        public void Goblin_Hit()
        {
            pSoundEmitter.PlayOneShot("event:/Characters/Enemies/Goblin/Hit");
        }
        #endregion

        #region Vomitter Goblin
        /// <summary>
        /// All three Vomitter Goblin sounds use Play on index 0, whereas Goblin_Hit above is a
        /// one-shot.
        /// </summary>
        public void VomitterGoblin_Hit()
        {
            pSoundEmitter.Play(0, "event:/Characters/Enemies/Vomitter Goblin/Hit");
        }

        public void VomitterGoblin_Attack()
        {
            pSoundEmitter.Play(0, "event:/Characters/Enemies/Vomitter Goblin/Attack");
        }
        
        public void VomitterGoblin_Death()
        {
            pSoundEmitter.Play(0, "event:/Characters/Enemies/Vomitter Goblin/Death");
        }
        #endregion

        #region Bat

        public void Bat_Death()
        {
            pSoundEmitter.Play(0, "event:/Characters/Enemies/Bat/Death");
        }

        /// <summary>
        /// This method and FMODEvent_Bat_Fly_Stop form a pair over the Fly path. The start uses
        /// index 1 and the true flag.
        /// </summary>
        public void FMODEvent_Bat_Fly_Start()
        {
            pSoundEmitter.Play(1, "event:/Characters/Enemies/Bat/Fly", true);
        }

        public void FMODEvent_Bat_Fly_Stop()
        {
            pSoundEmitter.StopEvent("event:/Characters/Enemies/Bat/Fly");
        }
        
        public void Bat_Hit()
        {
            pSoundEmitter.Play(0, "event:/Characters/Enemies/Bat/Hit");
        }

        public void FMOD_Bat_Attack()
        {
            pSoundEmitter.Play(0, "event:/Characters/Enemies/Bat/Attack");
        }
        #endregion

        #region Crawler

        public void Crawler_Attack()
        {
            pSoundEmitter.Play(0, "event:/Characters/Enemies/Crawler/Attack");
        }

        public void Crawler_Death()
        {
            pSoundEmitter.Play(0, "event:/Characters/Enemies/Crawler/Death");
        }

        public void Crawler_Hit()
        {
            pSoundEmitter.Play(0, "event:/Characters/Enemies/Crawler/Hit");
        }

        /// <summary>
        /// Crawler_Digging, Crawler_LookingToDig and Crawler_CrawlToLooking share their names with
        /// the Crawler animation hashes in EnemyAnimationStates.
        /// </summary>
        public void Crawler_Digging()
        {
            pSoundEmitter.Play(0, "event:/Characters/Enemies/Crawler/Digging");
        }

        public void Crawler_LookingToDig()
        {
            pSoundEmitter.Play(0, "event:/Characters/Enemies/Crawler/Looking to dig");
        }

        public void Crawler_CrawlToLooking()
        {
            pSoundEmitter.Play(0, "event:/Characters/Enemies/Crawler/Crawl to looking");
        }
        #endregion
        
        #region MasherGoblin

        public void MasherGoblin_PreAttack()
        {
        }

        public void MasherGoblin_Attack()
        {
            pSoundEmitter.PlayOneShot("event:/Characters/Enemies/MasherGoblin/Attack");
        }

        public void MasherGoblin_Walk()
        {
            pSoundEmitter.Play(0, "event:/Characters/Enemies/MasherGoblin/Walk");
        }

        /// <summary>
        /// Filters on the effect's GetIsDOT flag instead of the duration test CommonHit uses. A
        /// damage-over-time hit plays nothing, and any other hit plays the Hit path on index 0.
        /// </summary>
        public void MasherGoblin_Hit(DamageEffect damage_effect)
        {
            if(!damage_effect.GetIsDOT())
                pSoundEmitter.Play(0, "event:/Characters/Enemies/MasherGoblin/Hit");
        }
        #endregion

        #region Jelly Family

        /// <summary>
        /// All Jelly methods pass the true flag except JellySon_Death, which uses the two-argument
        /// form.
        /// </summary>
        public void JellyDad_JumpStart()
        {
            pSoundEmitter.Play(0, "event:/Characters/Enemies/Jelly Family/Father Jump Start", true);
        }

        public void JellyDad_JumpStop()
        {
            // Ends the jump by playing a separate Jump Stop event, not by calling StopEvent on the
            // Jump Start path. The Son and GrandSon pairs work the same way.
            pSoundEmitter.Play(0, "event:/Characters/Enemies/Jelly Family/Father Jump Stop", true);
        }

        public void JellyDad_Death()
        {
            pSoundEmitter.Play(0, "event:/Characters/Enemies/Jelly Family/Father Death", true);
        }
        
        public void JellySon_JumpStart()
        {
            pSoundEmitter.Play(0, "event:/Characters/Enemies/Jelly Family/Son Jump Start", true);
        }

        public void JellySon_JumpStop()
        {
            pSoundEmitter.Play(0, "event:/Characters/Enemies/Jelly Family/Son Jump Stop", true);
        }

        public void JellySon_Death()
        {
            pSoundEmitter.Play(0, "event:/Characters/Enemies/Jelly Family/Son Death");
        }

        public void JellyGrandSon_JumpStart()
        {
            pSoundEmitter.Play(0, "event:/Characters/Enemies/Jelly Family/GrandSon Jump Start", true);
        }

        public void JellyGrandSon_JumpStop()
        {
            pSoundEmitter.Play(0, "event:/Characters/Enemies/Jelly Family/GrandSon Jump Stop", true);
        }

        public void JellyGrandSon_Death()
        {
            pSoundEmitter.Play(0, "event:/Characters/Enemies/Jelly Family/GrandSon Death", true);
        }
        #endregion
        
        #region GoblinKing

        public void GoblinKing_AttackStart()
        {
            pSoundEmitter.Play(0, "event:/Characters/Enemies/Boss/Goblin King/Attack Start", true);
        }
        
        public void GoblinKing_AttackStop()
        {
            // Like the jelly stops, this plays an Attack Finish event instead of stopping Attack
            // Start.
            pSoundEmitter.Play(0, "event:/Characters/Enemies/Boss/Goblin King/Attack Finish", true);
        }
        #endregion

        #region Goblin Queen
        /// <summary>
        /// Every Goblin Queen method plays a path under the Boss/Goblin King folder, so moving or
        /// renaming that folder affects both regions.
        /// </summary>
        public void GoblinQueen_Fist()
        {
            pSoundEmitter.Play(0, "event:/Characters/Enemies/Boss/Goblin King/Fist Attack");
        }

        public void GoblinQueen_Death()
        {
            pSoundEmitter.Play(0, "event:/Characters/Enemies/Boss/Goblin King/Death");
        }

        public void GoblinQueen_Walk()
        {
            // Uses index 1, unlike the Charge Run call below, which uses 0.
            pSoundEmitter.Play(1, "event:/Characters/Enemies/Boss/Goblin King/Walk");
        }

        public void GoblinQueen_ChargeWalk()
        {
            pSoundEmitter.Play(0, "event:/Characters/Enemies/Boss/Goblin King/Charge Run");
        }        
        
        /// <summary>
        /// The introduction and the charge alert are one-shots, while the other Goblin Queen sounds
        /// go through Play with an index.
        /// </summary>
        public void FMODEVENT_GoblinQueen_Introduction()
        {
            pSoundEmitter.PlayOneShot("event:/Characters/Enemies/Boss/Goblin King/Introduction");
        }
        
        public void FMODEVENT_GoblinQueen_ChargeAlert()
        {
            pSoundEmitter.PlayOneShot("event:/Characters/Enemies/Boss/Goblin King/Charge Alert");
        }
        #endregion

        #region FireBreather

        public void FMODEvent_FireBreather_Attack_Start()
        {
            // Despite the Attack_Start name, this plays the Pre Attack path.
            // FMODEvent_FireBreather_Attack plays Attack.
            pSoundEmitter.PlayOneShot("event:/Characters/Enemies/Fire Breather/Pre Attack");
        }

        public void FMODEvent_FireBreather_Attack()
        {
            pSoundEmitter.PlayOneShot("event:/Characters/Enemies/Fire Breather/Attack");
        }

        public void FMODEvent_FireBreather_Hit()
        {
            pSoundEmitter.PlayOneShot("event:/Characters/Enemies/Fire Breather/Hit");
        }

        public void FMODEvent_FireBreather_Move()
        {
            // Uses the two-argument Play on the Move path, which FMODEvent_FireBreather_Move_Stop
            // ends by the same string.
            pSoundEmitter.Play(0, "event:/Characters/Enemies/Fire Breather/Move");
        }

        public void FMODEvent_FireBreather_Move_Stop()
        {
            pSoundEmitter.StopEvent("event:/Characters/Enemies/Fire Breather/Move");
        }
        #endregion

        #region Kamikaze
        public void FMODEvent_Kamikaze_Move()
        {
            // Movement is a one-shot here, unlike the Play-based move sounds of other enemies, and
            // it has no stop method.
            pSoundEmitter.PlayOneShot("event:/Characters/Enemies/Kamikaze/Move");
        }

        public void FMODEvent_Kamikaze_AttackStart()
        {
            pSoundEmitter.PlayOneShot("event:/Characters/Enemies/Kamikaze/Attack Start");
        }

        public void FMODEvent_Kamikaze_Attack()
        {
            pSoundEmitter.PlayOneShot("event:/Characters/Enemies/Kamikaze/Attack");
        }

        public void FMODEvent_Kamikaze_Sleep()
        {
            // Sleep is the only Kamikaze sound with a stop partner, FMODEvent_Kamikaze_Sleep_Stop,
            // which uses the same path.
            pSoundEmitter.Play(0, "event:/Characters/Enemies/Kamikaze/Sleep");
        }

        public void FMODEvent_Kamikaze_Sleep_Stop()
        {
            pSoundEmitter.StopEvent("event:/Characters/Enemies/Kamikaze/Sleep");
        }
        #endregion

        #region Charger
        public void FMODEvent_Charger_Move()
        {
            pSoundEmitter.Play(0, "event:/Characters/Enemies/Charger/Move");
        }

        public void FMODEvent_Charger_Charge()
        {

        }

        public void FMODEvent_Charger_ChargeMove()
        {
            // Charge Move is a separate path from Move, and neither has a stop call in this class.
            pSoundEmitter.Play(0, "event:/Characters/Enemies/Charger/Charge Move");
        }
        #endregion

        #region Spear Soldier
        /// <summary>
        /// All three Spear Soldier sounds are one-shots. The range attack is split into a start
        /// event and a shoot event.
        /// </summary>
        public void FMODEvent_SpearSoldier_MeleeAttack()
        {
            pSoundEmitter.PlayOneShot("event:/Characters/Enemies/Spear Soldier/Melee Attack");
        }

        public void FMODEvent_SpearSoldier_RangeAttackStart()
        {
            pSoundEmitter.PlayOneShot("event:/Characters/Enemies/Spear Soldier/Range Attack Start");
        }

        public void FMODEvent_SpearSoldier_RangeAttackShoot()
        {
            pSoundEmitter.PlayOneShot("event:/Characters/Enemies/Spear Soldier/Range Attack Shoot");
        }
        #endregion

        #region Chainball
        public void FMODEvent_Chainball_Active()
        {
            // Active starts a path that FMODEvent_Chainball_Deactive stops. Hit is a separate
            // one-shot that does not touch it.
            pSoundEmitter.Play(0, "event:/Characters/Enemies/Chainball/Active");
        }

        public void FMODEvent_Chainball_Deactive()
        {
            pSoundEmitter.StopEvent("event:/Characters/Enemies/Chainball/Active");
        }

        public void FMODEvent_Chainball_Hit()
        {
            pSoundEmitter.PlayOneShot("event:/Characters/Enemies/Chainball/Hit");
        }
        #endregion

        #region Skeleton
        public void FMODEvent_Skeleton_Attack()
        {
            pSoundEmitter.Play(0, "event:/Characters/Enemies/Skeleton/Attack");
        }

        public void FMODEvent_Skeleton_Death()
        {
            pSoundEmitter.Play(0, "event:/Characters/Enemies/Skeleton/Death");
        }

        public void FMODEvent_Skeleton_Hit()
        {
            pSoundEmitter.PlayOneShot("event:/Characters/Enemies/Skeleton/Hit");
        }
        #endregion

        #region Dark Wizard
        public void FMODEvent_DarkWizard_AttackStart()
        {
            pSoundEmitter.Play(0, "event:/Characters/Enemies/Dark Wizard/AttackStart");
        }

        public void FMODEvent_DarkWizard_AttackLoop()
        {
            pSoundEmitter.Play(0, "event:/Characters/Enemies/Dark Wizard/AttackLoop");
        }

        /// <summary>
        /// Stops the AttackLoop path, not AttackStart, so only the sound started by
        /// FMODEvent_DarkWizard_AttackLoop is targeted.
        /// </summary>
        public void FMODEvent_DarkWizard_AttackStop()
        {
            pSoundEmitter.StopEvent("event:/Characters/Enemies/Dark Wizard/AttackLoop");
        }

        public void FMODEvent_DarkWizard_CorruptionArea()
        {
            pSoundEmitter.Play(0, "event:/Characters/Enemies/Dark Wizard/CorruptionArea");
        }
        #endregion

        #region Dark Shaman
        public void FMODEvent_DarkShaman_Attack()
        {
            pSoundEmitter.Play(0, "event:/Characters/Enemies/Dark Shaman/Attack");
        }

        public void FMODEvent_DarkShaman_Death()
        {
            pSoundEmitter.PlayOneShot("event:/Characters/Enemies/Dark Shaman/Death");
        }

        public void FMODEvent_DarkShaman_Resurrect()
        {
            // Death and Resurrect are one-shots, while Attack goes through Play on index 0.
            pSoundEmitter.PlayOneShot("event:/Characters/Enemies/Dark Shaman/Resurrect");
        }
        #endregion

        #region Spider
        public void FMODEvent_SpiderQueenAttack()
        {
            pSoundEmitter.Play(0, "event:/Characters/Enemies/Spider Queen/Attack");
        }

        public void FMODEvent_SpiderQueenSpawn()
        {
            pSoundEmitter.Play(0, "event:/Characters/Enemies/Spider Queen/Spawn");
        }

        public void FMODEvent_SpiderQueenMove()
        {
            pSoundEmitter.Play(0, "event:/Characters/Enemies/Spider Queen/Move");
        }

        public void FMODEvent_GreenSpiderShoot()
        {
            pSoundEmitter.Play(0, "event:/Characters/Enemies/Green Spider/Shoot");
        }

        public void FMODEvent_GreenSpiderDeath()
        {
            pSoundEmitter.Play(0, "event:/Characters/Enemies/Green Spider/Shoot");
        }

        public void FMODEvent_RedSpiderAttack()
        {
            pSoundEmitter.Play(0, "event:/Characters/Enemies/Red Spider/Red Spider Attack");
        }

        public void FMODEven_RedSpiderDeath()
        {
            pSoundEmitter.Play(0, "event:/Characters/Enemies/Red Spider/Red Spider Death");
        }
        #endregion

        #region Nohar
        public void FMODEvent_NoharDeath()
        {
            pSoundEmitter.Play(0, "event:/Characters/Enemies/Boss/Nohar/Nohar Death");
        }
        #endregion

        #region Ghost

        public void FMODEvent_GhostAttack()
        {
            pSoundEmitter.Play(0, "event:/Characters/Enemies/Ghost/Attack");
        }
        
        public void FMODEvent_GhostAppear()
        {
            // Appear and Disappear are separate events rather than a start/stop pair, and neither
            // calls StopEvent.
            pSoundEmitter.Play(0, "event:/Characters/Enemies/Ghost/Appearing");
        }

        public void FMODEvent_GhostDisappear()
        {
            pSoundEmitter.Play(0, "event:/Characters/Enemies/Ghost/Disappearing");
        }

        #endregion

        #region Ice Mage

        public void FMODEvent_IceMagePreAttack()
        {
            pSoundEmitter.Play(0, "event:/Characters/Enemies/Ice Mage/Pre Attack");
        }

        public void FMODEvent_IceMageShoot()
        {
            pSoundEmitter.Play(0, "event:/Characters/Enemies/Ice Mage/Shoot");
        }
        #endregion

        #region Mummy

        public void FMODEvent_MummyAttack()
        {
            pSoundEmitter.Play(0, "event:/Characters/Enemies/Mummy/Attack");
        }

        public void FMODEvent_MummyDeath()
        {
            pSoundEmitter.Play(0, "event:/Characters/Enemies/Mummy/Death");
        }
        #endregion

        #region Baby Scorpion
        public void FMODEvent_BabyScorpionMove()
        {
            // Running starts here and is stopped by FMODEvent_BabyScorpionStopMove with the
            // identical path string.
            pSoundEmitter.Play(0, "event:/Characters/Enemies/Baby Scorpion/Baby Scorpion Running");
        }

        public void FMODEvent_BabyScorpionStopMove()
        {
            pSoundEmitter.StopEvent("event:/Characters/Enemies/Baby Scorpion/Baby Scorpion Running");
        }

        public void FMODEvent_BabyScorpionAttack()
        {
            pSoundEmitter.Play(0, "event:/Characters/Enemies/Baby Scorpion/Baby Scorpion Attack");
        }

        public void FMODEvent_BabyScorpionSpawn()
        {
            pSoundEmitter.Play(0, "event:/Characters/Enemies/Baby Scorpion/Baby Scorpion Spawn");
        }
        #endregion

        #region Scorpion King
        public void FMODEvent_ScorpionKingDie()
        {
            // The only Scorpion King sound, sent as a one-shot.
            pSoundEmitter.PlayOneShot("event:/Characters/Enemies/Boss/Scorpion King/Scorpion King Die");
        }
        #endregion
    }
}
