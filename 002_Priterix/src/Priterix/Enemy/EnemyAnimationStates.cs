/*
 * Caches Unity Animator hash ids for animation state and parameter names so enemy code can pass
 * ints instead of strings. Names shared by many enemies sit at the top level, and each nested
 * class holds names used by one enemy type, reached as, for example,
 * EnemyAnimationStates.Crawler.sDigging. Every value comes from Animator.StringToHash on a fixed
 * string, so the same string yields the same id whichever class holds it.
 */
using UnityEngine;

namespace Priterix.Enemy
{
    /// <summary>
    /// Holds only static fields, so nothing needs an instance. Each hash is computed once, when the
    /// type's static fields are initialized, not on every access.
    /// </summary>
    public class EnemyAnimationStates
    {
        /// <summary>
        /// The hashed text must match the name in the Animator controller exactly, including case
        /// and spaces, since a different string gives a different id.
        /// </summary>
        public static int sStand = Animator.StringToHash("Stand");
        public static int sMove = Animator.StringToHash("Move");
        public static int sAttackStart = Animator.StringToHash("AttackStart");
        public static int sAttack = Animator.StringToHash("Attack");
        public static int sHit = Animator.StringToHash("Hit");
        public static int sDie = Animator.StringToHash("Die");
        public static int sSpawn = Animator.StringToHash("Spawn");
        /// <summary>
        /// JumpStart, Jump and JumpEnd are three separate ids, one per phase, and they sit at this
        /// shared level rather than under one enemy.
        /// </summary>
        public static int sJumpStart = Animator.StringToHash("JumpStart");
        public static int sJump = Animator.StringToHash("Jump");
        public static int sJumpEnd = Animator.StringToHash("JumpEnd");
        public static int sRoaring = Animator.StringToHash("Roaring");

        #region Bat
        /// <summary>
        /// Bat.sAttackEnd, IceSlipper.sAttackEnd and DarkWizard.sAttackEnd all hash "AttackEnd" and
        /// so hold the same int. A nested class only groups names; it does not scope the id.
        /// </summary>
        public class Bat
        {
            public static int sAttackEnd = Animator.StringToHash("AttackEnd");
        }
        #endregion

        #region Spider
        /// <summary>
        /// Spider spawning names follow a start, main and end pattern: SpawningStart, Spawning and
        /// SpawningEnd.
        /// </summary>
        public class Spider
        {
            public static int sAttackAndThrowingStart = Animator.StringToHash("AttackAndThrowingStart");
            public static int sThrowing = Animator.StringToHash("Throwing");
            public static int sSpawningStart = Animator.StringToHash("SpawningStart");
            public static int sSpawning = Animator.StringToHash("Spawning");
            public static int sSpawningEnd = Animator.StringToHash("SpawningEnd");
        }
        #endregion

        #region Crawler
        /// <summary>
        /// These Crawler names mirror the Crawler_Digging, Crawler_LookingToDig and
        /// Crawler_CrawlToLooking sound methods in EnemiesFMODEventHandler.
        /// </summary>
        public class Crawler
        {
            public static int sCrawling = Animator.StringToHash("Crawling");
            public static int sLooking = Animator.StringToHash("Looking");
            public static int sLookingToDig = Animator.StringToHash("LookingToDig");
            public static int sCrawlToLooking = Animator.StringToHash("CrawlToLooking");
            public static int sDigging = Animator.StringToHash("Digging");
        }
        #endregion

        #region Archer Goblin
        public class ArcherGoblin
        {
            public static int sAttackAim = Animator.StringToHash("AttackAim");
            /// <summary>
            /// Hashes the same string as DarkShaman.sAttackShoot, so the two are equal ints.
            /// </summary>
            public static int sAttackShoot = Animator.StringToHash("AttackShoot");
            /// <summary>
            /// The field names carry a Weapon prefix that the hashed strings lack. sWeaponAim is
            /// the hash of "Aim" and equals SpearSoldier.sAim, and sWeaponShoot equals
            /// SpearSoldier.sShoot, so search by the quoted string, not the field name.
            /// </summary>
            public static int sWeaponAim = Animator.StringToHash("Aim");
            public static int sWeaponShootStart = Animator.StringToHash("ShootStart");
            public static int sWeaponShoot = Animator.StringToHash("Shoot");
        }
        #endregion

        #region GoblinKing
        public class GoblinKing
        {
            /// <summary>
            /// Two numbered normal attacks and a jump attack, where the numbers are part of the
            /// names the controller must use.
            /// </summary>
            public static int sNormalAttack01 = Animator.StringToHash("NormalAttack01");
            public static int sNormalAttack02 = Animator.StringToHash("NormalAttack02");
            public static int sJumpAttack = Animator.StringToHash("JumpAttack");
        }
        #endregion

        #region Ghost
        public class Ghost
        {
            /// <summary>
            /// Ghost adds a start step and a main step for disappearing.
            /// </summary>
            public static int sDisappearingStart = Animator.StringToHash("DisappearingStart");
            public static int sDisappearing = Animator.StringToHash("Disappearing");
        }
        #endregion

        #region IceSlipper
        /// <summary>
        /// IceSlipper has three transition names, FlipToStand, SlipToFlipStand and FlipStand,
        /// alongside the base Flip and Slip, and each is a separate id.
        /// </summary>
        public class IceSlipper
        {
            public static int sFlip = Animator.StringToHash("Flip");
            public static int sSlip = Animator.StringToHash("Slip");
            public static int sAttackEnd = Animator.StringToHash("AttackEnd");
            public static int sFlipStand = Animator.StringToHash("FlipStand");
            public static int sFlipToStand = Animator.StringToHash("FlipToStand");
            public static int sSlipToFlipStand = Animator.StringToHash("SlipToFlipStand");
        }
        #endregion

        #region Kamikaze
        public class Kamikaze
        {
            public static int sWakeUp = Animator.StringToHash("WakeUp");
            public static int sAttackLoop = Animator.StringToHash("AttackLoop");
        }
        #endregion

        #region Scorpion
        public class Scorpion
        {
            public static int sNormalAttackStart = Animator.StringToHash("NormalAttackStart");
            public static int sFrostAttackStart = Animator.StringToHash("FrostAttackStart");
            /// <summary>
            /// "Nidle" is the exact spelling hashed for both sNidleAttackStart and sNidleAttack, so
            /// a controller state spelled any other way would not match.
            /// </summary>
            public static int sNidleAttackStart = Animator.StringToHash("NidleAttackStart");
            public static int sNormalAttack = Animator.StringToHash("NormalAttack");
            public static int sFrostAttack = Animator.StringToHash("FrostAttack");
            public static int sNidleAttack = Animator.StringToHash("NidleAttack");
            /// <summary>
            /// FrostAttackTrail is the only Scorpion name without a Start partner.
            /// </summary>
            public static int sFrostAttackTrail = Animator.StringToHash("FrostAttackTrail");
        }
        #endregion

        #region Dead Bois
        public class DeadBois
        {
            public static int sBranchAttackStart = Animator.StringToHash("BranchAttackStart");
            public static int sSlideAttack01Start = Animator.StringToHash("SlideAttack01Start");
            public static int sSlideAttack02Start = Animator.StringToHash("SlideAttack02Start");
            public static int sBranchAttack = Animator.StringToHash("BranchAttack");
            public static int sSlideAttack01 = Animator.StringToHash("SlideAttack01");
            public static int sSlideAttack02 = Animator.StringToHash("SlideAttack02");
            public static int sPullOut = Animator.StringToHash("PullOut");
            /// <summary>
            /// DeadBois.sDig hashes "Dig" while ScorpionKing.sDigg hashes "Digg", so they are
            /// different ids, not aliases.
            /// </summary>
            public static int sDig = Animator.StringToHash("Dig");
            public static int sRootAttack = Animator.StringToHash("RootAttack");
        }
        #endregion

        #region IceAbsorder
        public class IceAbsorder
        {
            /// <summary>
            /// The absorbed variants of Move and Stand are separate ids from the shared sMove and
            /// sStand.
            /// </summary>
            public static int sAbsorbedMove = Animator.StringToHash("AbsorbedMove");
            public static int sAbsorbedStand = Animator.StringToHash("AbsorbedStand");
            public static int sAbsorbing = Animator.StringToHash("Absorbing");
            public static int sShieldBlock = Animator.StringToHash("ShieldBlock");
            public static int sShieldBroken = Animator.StringToHash("ShieldBroken");
        }
        #endregion

        #region MasherGoblin
        public class MasherGoblin
        {
            /// <summary>
            /// WeaponAttack is a separate id from the shared sAttack.
            /// </summary>
            public static int sWeaponAttack = Animator.StringToHash("WeaponAttack");
        }
        #endregion

        #region ChainBall
        public class ChainBall
        {
            public static int sSpin = Animator.StringToHash("Spin");
        }
        #endregion

        #region SpearSoldier
        public class SpearSoldier
        {
            public static int sAim = Animator.StringToHash("Aim");
            public static int sShoot = Animator.StringToHash("Shoot");
            /// <summary>
            /// Range attacks use a start id and a main id, while sAim and sShoot hash the same
            /// strings as the ArcherGoblin weapon fields.
            /// </summary>
            public static int sRangeAttackStart = Animator.StringToHash("RangeAttackStart");
            public static int sRangeAttack = Animator.StringToHash("RangeAttack");
        }
        #endregion
        
        #region DarkShaman
        public class DarkShaman
        {
            /// <summary>
            /// Resurrect here lines up with FMODEvent_DarkShaman_Resurrect in the sound handler.
            /// </summary>
            public static int sResurrect = Animator.StringToHash("Resurrect");
            public static int sAttackShoot = Animator.StringToHash("AttackShoot");
        }
        #endregion

        public class DarkWizard
        {
            public static int sAttackEnd = Animator.StringToHash("AttackEnd");
            /// <summary>
            /// Unlike every other field, this one has no s prefix, and it is the hash of
            /// "SummoningRitual".
            /// </summary>
            public static int ritual = Animator.StringToHash("SummoningRitual");
        }

        #region Goblin Queen
        public class GoblinQueen
        {
            /// <summary>
            /// ChargeStart, Charge and ChargeEnd split the charge into three ids.
            /// </summary>
            public static int sChargeStart = Animator.StringToHash("ChargeStart");
            public static int sCharge = Animator.StringToHash("Charge");
            public static int sChargeEnd = Animator.StringToHash("ChargeEnd");
            public static int sIntroduction = Animator.StringToHash("Introduction");
        }
        #endregion

        #region Nohar
        /// <summary>
        /// Nohar has the most names of any nested class except ScorpionKing. Its thirteen ids cover
        /// AOE, stun, ranged stun and range, plus a ray with start, end, cooldown-start, cooldown
        /// and return-to-stand steps.
        /// </summary>
        public class Nohar
        {
            public static int sAOEStart = Animator.StringToHash("AOEStart");
            public static int sAOE = Animator.StringToHash("AOE");
            public static int sStunStart = Animator.StringToHash("StunStart");
            public static int sStun = Animator.StringToHash("Stun");
            public static int sRayStart = Animator.StringToHash("RayStart");
            public static int sRay = Animator.StringToHash("Ray");
            public static int sRayEnd = Animator.StringToHash("RayEnd");
            public static int sRayCoolDown = Animator.StringToHash("RayCoolDown");
            public static int sRayToStand = Animator.StringToHash("RayToStand");
            public static int sStunRangeStart = Animator.StringToHash("StunRangeStart");
            public static int sStunRange = Animator.StringToHash("StunRange");
            public static int sRange = Animator.StringToHash("Range");
            public static int sRayCoolDownStart = Animator.StringToHash("RayCoolDownStart");
        }
        #endregion

        #region Scorpion King
        /// <summary>
        /// ScorpionKing holds fifteen ids, the most of any nested class. The stinger attack is the
        /// only one with Start, main and End names, and note the exact strings "PoisonShotStart"
        /// beside "PoisonShoot" and "Digg" with two g's.
        /// </summary>
        public class ScorpionKing
        {
            public static int sUndergroundAttackStart = Animator.StringToHash("UndergroundAttackStart");
            public static int sUndergroundAttack = Animator.StringToHash("UndergroundAttack");
            public static int sUndergroundAppear = Animator.StringToHash("UndergroundAppear");
            public static int sTailSweepStart = Animator.StringToHash("TailSweepStart");
            public static int sTailSweepAttack = Animator.StringToHash("TailSweepAttack");
            public static int sPoisonShotStart = Animator.StringToHash("PoisonShotStart");
            public static int sPoisonShoot = Animator.StringToHash("PoisonShoot");
            public static int sDigg = Animator.StringToHash("Digg");
            public static int sGroundMove = Animator.StringToHash("GroundMove");
            public static int sDisappear = Animator.StringToHash("Disappear");
            public static int sEggThrow = Animator.StringToHash("EggThrow");
            public static int sEggSpawn = Animator.StringToHash("EggSpawn");
            public static int sStingerAttackStart = Animator.StringToHash("StingerAttackStart");
            public static int sStingerAttack = Animator.StringToHash("StingerAttack");
            public static int sStingerAttackEnd = Animator.StringToHash("StingerAttackEnd");
        }
        #endregion
    }
}
