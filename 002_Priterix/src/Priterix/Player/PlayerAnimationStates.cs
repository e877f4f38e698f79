/*
 * Gathers the animation names for the player characters as strings. A generic set sits in the
 * outer class, and each nested static class holds the names for moves only that character has. A
 * few members store Animator.StringToHash results as ints, so each text is hashed once when its
 * class is first initialised rather than at every lookup. Several texts repeat across classes,
 * such as "PrimaryAttack01" or "Ability", so members from different classes can name the same
 * thing.
 */
using UnityEngine;

namespace Priterix.Player
{
    /// <summary>
    /// Holds only names and hashes. The nested classes share no state with this class or with each
    /// other, so a name is reached by its full path, for example
    /// PlayerAnimationStates.Father.kShieldSlam.
    /// </summary>
    public class PlayerAnimationStates
    {
        #region Generic
        /// <summary>
        /// The string values, not the member names, are what get matched. kPause and
        /// Linda.PWeaponPause both hold "Pause", so they are interchangeable.
        /// </summary>
        public const string kPause = "Pause";
        public const string kStand = "Stand";
        public const string kMove = "Move";
        public const string kStandSheathed = "StandSheathed";
        public const string kMoveSheathed = "MoveSheathed";
        public const string kDie = "Die";
        public const string kWeaponPrimaryAttack01 = "PrimaryAttack01";
        public const string kWeaponPrimaryAttack02 = "PrimaryAttack02";
        public const string kWeaponSecondaryAttack = "SecondaryAttack";
        public const string kWeaponShieldSlamEffect = "ShieldSlamEffect";
        public const string kWeaponAbility = "Ability";
        public const string kEvade = "Evade";
        public const string kEvadeSheated = "EvadeSheathed";
        public const string kSoulSacrifice = "SoulSacrifice";
        #endregion

        #region For Linda
        /// <summary>
        /// Mixes const strings, which the compiler copies into each caller, with static strings and
        /// ints that are not readonly. Those are read at run time and any code can reassign them.
        /// </summary>
        public static class Linda
        {
            public const string kPAttackHoldInStand = "PAttackHoldInStand";
            public const string kPAttackHoldInMove = "PAttackHoldInMove";

            public const string kSAttackHoldInStand = "SAttackHoldInStand";
            public const string kSAttackHoldInMove = "SAttackHoldInMove";
            public const string kSAttackPowerfulInStand = "SAttackPowerfulInStand";
            public const string kSAttackPowerfulInMove = "SAttackPowerfulInMove";
            public const string kSAttackShoot = "SAttackShoot";
            public const string kAbility = "Ability";

            /// <summary>
            /// Filled by Animator.StringToHash in the static initialiser before Linda is first
            /// used. The primary and secondary sets hash the same texts, so sPAttackRangeWeaponHold
            /// equals sSAttackRangeWeaponHold and the two Shoot hashes are also equal.
            /// </summary>
            public static int sPAttackRangeWeaponPause = Animator.StringToHash("Pause");
            public static int sPAttackRangeWeaponHold = Animator.StringToHash("Hold");
            public static int sPAttackRangeWeaponShoot = Animator.StringToHash("Shoot");
            
            /// <summary>
            /// The primary stand attack uses a start, hold, end and pause sequence of names, each
            /// kept as its own string.
            /// </summary>
            public static string PAttStandStart = "PAttStandStart";
            public static string PAttStandHold = "PAttStandHold";
            public static string PAttStandEnd = "PAttStandEnd";
            public static string PAttStandPause = "PAttStandPause";

            /// <summary>
            /// Holds "WeaponShoot", which differs from the "Shoot" text hashed above, so the two do
            /// not refer to the same name.
            /// </summary>
            public static string PWeaponShoot = "WeaponShoot";
            public static string PWeaponPause = "Pause";

            // Ability
            public static string ExplosiveArrow = "ExplosiveArrow";
            public static string RainOfArrow = "RainOfArrow";
            public static string Trap = "Trap";

            public static int sSAttackRangeWeaponHold = Animator.StringToHash("Hold");
            public static int sSAttackRangeWeaponPowerful = Animator.StringToHash("Powerful");
            public static int sSAttackRangeWeaponShoot = Animator.StringToHash("Shoot");
        }
        #endregion

        #region For Lucy
        public static class Lucy
        {
            public const string kPrimaryAttack = "PrimaryAttack";
            /// <summary>
            /// Holds "Tornado" rather than "SecondaryAttack", so it does not match the generic
            /// kWeaponSecondaryAttack text.
            /// </summary>
            public const string kSecondaryAttack = "Tornado";

            public const string focusStart = "FocusStart";
            public const string focusEnd = "FocusEnd";
            /// <summary>
            /// Holds "FocusStand", so that text is what gets matched for the middle of the focus
            /// sequence.
            /// </summary>
            public const string focusStay = "FocusStand";

            public const string rayStart = "RayStart";
            public const string rayEnd = "RayEnd";
            public const string rayStay = "RayStay";

            /// <summary>
            /// Unlike the const names above, these two are static fields and can be changed at run
            /// time.
            /// </summary>
            public static string fireBlast = "FireBlast";
            public static string Decoy = "Decoy";
        }
        #endregion

        #region For Cousin
        public static class Cousin
        {
            public const string kPrimaryAttack01 = "PrimaryAttack01";
            public const string kPrimaryAttack02 = "PrimaryAttack02";
            public const string kSecondaryAttack = "SecondaryAttack";
        }
        #endregion

        #region For Father
        public static class Father
        {
            public const string kPrimaryAttack01 = "PrimaryAttack01";
            public const string kPrimaryAttack02 = "PrimaryAttack02";
            /// <summary>
            /// The transition names append "-Transition" to the attack text, giving for example
            /// "PrimaryAttack01-Transition".
            /// </summary>
            public const string kPrimaryAttack01Transition = "PrimaryAttack01-Transition";
            public const string kPrimaryAttack02Transition = "PrimaryAttack02-Transition";
            public const string kSecondaryAttack = "SecondaryAttack";

            public const string kSwordWave = "SwordWave";
            public const string kSwordFallStart = "SwordFallStart";
            public const string kSwordFallEnd = "SwordFallEnd";

            public const string kShieldInStand = "ShieldInStand";
            public const string kShieldInMove = "ShieldInMove";
            public const string kShieldSlam = "ShieldSlam";

            public const string kShieldDash = "ShieldDash";
            public const string kShieldDashEnd = "ShieldDashEnd";
            /// <summary>
            /// The Shield prefix is in the values, "ShieldDashEffect" and "ShieldDashStartEffect",
            /// not in the member names.
            /// </summary>
            public const string kWeaponDashEffect = "ShieldDashEffect";
            public const string kWeaponDashStartEffect = "ShieldDashStartEffect";
        }
        #endregion

        #region For Son01
        public static class Son01
        {
            public const string kPrimaryAttack01 = "PrimaryAttack01";
            public const string kPrimaryAttack02 = "PrimaryAttack02";
            public const string kSecondaryAttack = "SecondaryAttack";
            public const string kAbility = "Ability";
        }
        #endregion

        #region For Son02
        public static class Son02
        {
            public const string kNewPrimaryAttack = "NewPrimaryAttack";
            public const string kPrimaryAttack01 = "PrimaryAttack01";
            public const string kPrimaryAttack02 = "PrimaryAttack02";
            public const string kRuneAttack = "RuneAttack";
            public const string kSecondaryAttack = "SecondaryAttack";
            public const string kFanOfKnives = "FanOfKnives";
            public const string kExecute = "Execute";
            public const string kExecuteWeapon = "ExecuteWeapon";
            public const string kAbility = "Ability";
            /// <summary>
            /// Holds only "Vanish", with no Start suffix in the text.
            /// </summary>
            public const string kVanishStart = "Vanish";

            /// <summary>
            /// The vanish effect has an in-state and an end name but no separate start name.
            /// </summary>
            public const string kInVanishEffect = "InVanishEffect";
            public const string kInVanishEffectEnd = "InVanishEffectEnd";
        }
        #endregion
    }
}
