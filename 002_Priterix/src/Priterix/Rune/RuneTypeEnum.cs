/*
 * Identifies every rune by a fixed integer, grouped per character in blocks of one hundred: Linda
 * from 0, Kevin from 100, John from 200.
 */
namespace Priterix.Rune
{
    /// <summary>
    /// Every member has an explicit value, so removing or reordering one never renumbers the
    /// others.
    /// </summary>
    public enum RuneTypeEnum
    {
        // LINDA
        LindaPrimaryAttackPushBack = 0,
        LindaPrimaryAttackTrippleShot = 1,
        LindaPrimaryAttackPoison = 2,
        LindaPrimatyAttackPenetratingShot = 3,
        LindaPrimaryAttackSlow = 4,

        /// <summary>
        /// Within each hundred, the blocks start near offsets 0, 30 and 60: Linda at 0, 31 and 61,
        /// Kevin at 100, 130 and 160, and John at 200, 231 and 261.
        /// </summary>
        LindaSecondaryHalt = 31,
        LindaSecondaryFire = 32,
        LindaSecondaryEnlarged = 33,
        LindaSecondaryCenteralized = 34,
        LindaSecondaryMagnet = 35,

        LindaAbilityPush = 61,
        LindaAbilityLifeDrain = 62,
        LindaAbilityBloodMagic = 63,
        LindaAbilityFocusGain = 64,
        LindaAbilityTrap = 65,
        LindaAbilitySecondaryRecharge = 66,

        // KEVIN
        KevinFrenzyStackCriticalChance = 100,
        KevinFrenzyStackDamage = 101,
        KevinMaxFrenzyHPRegen = 102,
        KevinMaxFrenzyManaRegen = 103,
        KevinMaxFrenzyStayUntilHit = 104,
        KevinMaxFrenzyMultiDirectionChance = 105,

        KevinFONMoreDmgLessRange = 130,
        KevinFONFocusedCone = 131,
        KevinFONThrowExplosiveDaggers = 133,
        KevinFONPeneteration = 135,
        KevinFONPushback = 136,

        /// <summary>
        /// Kevin's block near 160 is split further into small runs starting at 160, 162 and 168.
        /// </summary>
        KevinVanishAOE = 160,

        KevinSDStun = 162,
        KevinSDPoison = 163,
        kevinSDChanceAttackMore = 164,

        KevinExecuteMaxFrenzy = 168,
        KevinExecuteVampirism = 169,

        // JOHN
        JohnPrimaryAttackBleed = 200,
        /// <summary>
        /// Values leave gaps, such as 201 here and 133 to 136 among Kevin's, so a missing number is
        /// not a missing member.
        /// </summary>
        JohnPrimaryAttackPushback = 202,
        JohnPrimaryAttackLessDmgStaminaDrain = 203,
        JohnPrimaryAttackMagicalAttacks = 204,
        JohnPrimaryAttackBonusNoOfEnemiesHit = 205,
        JohnPrimaryAttackDividedByNoEnemies = 206,
        JohnPrimaryAttackHeavenlySwordOnCrit = 207,

        JohnSwordFallBiggerRange = 231,
        JohnSwordFallStun = 232,
        JohnSwordFallMoreSmallerSwords = 234,
        JohnSwordFallSwordsInLine = 236,
        JohnSwordFallCircleAroundYou = 237,

        JohnShieldUsesStaminaButIgnoreAllDamage = 261,
        JohnShieldBlockingStunsTarget = 262,
        JohnShieldDashFireTrail = 265,
        JohnShieldSlamFire = 267,
        JohnShieldSlamPullToward = 268
    }
}
