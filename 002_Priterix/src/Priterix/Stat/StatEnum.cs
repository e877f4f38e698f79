/*
 * Assigns each stat a fixed integer. Several are declared out of numeric order, so an integer
 * converts back by value, not by position.
 */
namespace Priterix.Stat
{
    public enum StatEnum
    {
		/* MAIN PLAYER STATS */
        MoveSpeed = 0,
        PrimaryAttackSpeed = 1,
        /// <summary>
        /// SecondaryAttackSpeed is 3, while the damage entry declared after it is 2, so declaration
        /// order and value differ here.
        /// </summary>
        SecondaryAttackSpeed = 3,

        PrimaryAttackDamage = 2,
        SecondaryAttackDamage = 4,

        PrimaryAttackPushSpeed = 5,
        SecondaryAttackPushSpeed = 6,

        PrimaryAttackBleedDamage = 7,

        /* ENEMY STATS */
        EnemySpeedFactor = 8,
        EnemyHealthFactor = 9,

        /* PLAYER WEAPON STATS */
        EnergyPointMax = 20,
        /// <summary>
        /// EnergyPointMax is 20 yet is listed before 10 and 17.
        /// </summary>
        EnergyRegenSpeedFactor = 10,
        EnergyUseSpeedFactor = 17,
        HealthMaximum = 11,

        CritChance = 12,
        CritDamage = 13,

        Armor = 14,

        PrimaryAttackRangeFactor = 15,
        SecondaryAttackRangeFactor = 16,

        PhysicalDamageReduction = 18,
        SpeedFactor = 19,

		// Actual stats
        Damage = 21,

        Resist = 27,

        Mood = 22,
        XPGain = 23,
        DeathXPReward = 24,

        XP = 25,

        Luck = 26,

        AbilityPoints = 28,
        RollStartSpeed = 29,
        HitCancelResist = 30,
        PushbackResist = 31,
        DodgeChance = 32,
        BaseDamage = 33,
        BaseHealth = 34,
        HealthRegeneration = 35,
        HG_HealFactor = 36,
        HG_ManaFactor = 37,

		PoisonDurationMultiplier = 38,

		/// <summary>
		/// 39 is unused; HaltDurationModifier jumps from 38 to 40.
		/// </summary>
		HaltDurationModifier = 40,

        /* RUNE STATS */

        // Kevin ////////////////////////////////

        KevinFanOfKnivesEnergyUse = 201,	
        KevinVanishTime,	
        KevinVanishEnergyCost,		
        KevinExecuteDamage,	
        KevinShadowDanceDamage,
        KevinShadowDanceTargetNumber,		
        KevinFanOfKnivesDamage,	
        KevinFanOfKnivesPushSpeed,		
        KevinFrenzyCount,					// number of frenzy stacks
        KevinFrenzyBonusUpgrade,
        KevinFrenzyDurationUpgrade,			// the duration at which a frenzy stack will last
        KevinExecuteBleedDamage,
        KevinVanishCooldownTime,			// the cooldown value of the vanish ability
        KevinVanishMovementSpeedBonus,		// movement speed
        KevinPoisonStrikeDamageMultiplier,	// the multiplier to increase the poison damage
        KevinConcenterationDodgeBonus,
		KevinConcenterationTimeBonus,
        KevinSoulSacrificeStunTime,

        // John /////////////////////////////////

        JohnSwordWaveEnergyUse = 301,
        JohnSwordWaveDamage,
        JohnSwordWaveRange,
        JohnSwordWaveRadius,
        JohnShieldHitEnergyUse,
        JohnShieldDashCooldown,
        JohnShieldDashPushback,
        JohnShieldDashDamage,
        JohnShieldDashDistance,
        JohnShieldSlamEnergyUse,
        JohnShieldSlamDamage,
        JohnShieldSlamStunDuration,
        JohnShieldSlamPushback,
        JohnShieldThornDmg,
        JohnShieldDashStunDuration,
        JohnShieldManaLeach,
        JohnHeavensGraceChance,
        JohnSoulSacrificeFillAmount,

        // Family
        FamilyXP = 102,
        FamilyMood,
        FamilyLevel,


        // Other stuff
        Level = 105
    }
}
