/*
 * Identifiers for each playable character's abilities and upgrades, grouped into per-character
 * numeric blocks.
 */
namespace Priterix.Player {
	/// <summary>
	/// Each character owns a block of ten values (Kevin from 0, Linda from 10, Lucy from 20, John
	/// from 30); implicit members count up from each start, so Kevin_SoulSacrifice is 6.
	/// </summary>
	public enum PlayerAbilityEnum {
		// 케빈의 스킬
		Kevin_Primary = 0x00, Kevin_FanOfKnives, Kevin_Vanish, Kevin_Roll, Kevin_Execute, Kevin_ShadowDance, Kevin_SoulSacrifice,
		// 린다의 스킬
		Linda_Primary = 0x0A, Linda_Secondary, Linda_RainOfArrow, Linda_Roll, Linda_Ability, Linda_FocusPrimary, Linda_SoulSacrifice,
		// 루시의 스킬
		Lucy_Primary = 0x14, Lucy_Secondary, Lucy_ArcaneBlast, Lucy_Roll, Lucy_Ability, Lucy_Ray, Lucy_SoulSacrifice,
		// 존의 스킬
		John_Primary = 0x1E, John_Secondary, John_Shield, John_Roll, John_SheildDash, John_ShieldSlam, John_SoulSacrifice
	}

	/// <summary>
	/// OnDetailPanel로 보여지는 업그레이드의 식별자
	/// </summary>
	public enum PlayableCharacterUpgradeEnum {
		/// <summary>
		/// Each character has eleven upgrades that fill a block starting at a multiple of 20; John
		/// runs from 0 to 10, so nine more members would fit before 20.
		/// </summary>
		John_HP = 0x00, John_ShieldThorn, John_DamageReduction, John_SwordFall, John_ShieldDash, John_ShieldSlam, John_SoulSacrifice, John_StaminaCap,
		John_Ruthless, John_ShieldBlockManaDrain, John_SteelNerves,
		// 기존 업데이트 진행한 스킬
		Linda_HarmonicSlam = 0x28, Linda_FocusDuration, Linda_Agility, Linda_SoulSacrifice, Linda_CullTheWeak, Linda_ExplosiveArrow,
		Linda_SteadyAim, Linda_RainOfArrow, Linda_AbsoluteFocus, Linda_Slow, Linda_HealthyFocus,
		/// <summary>
		/// Kevin starts at 0x14 (20), below Linda's 0x28 (40), so declaration order differs from
		/// numeric order; Kevin runs from 20 to 30.
		/// </summary>
		Kevin_Frenzy = 0x14, Kevin_FanOfKnives, Kevin_Vanish, Kevin_Execute, Kevin_ShadowDance, Kevin_CriticalChance, Kevin_SoulSacrifice,
		Kevin_Assassinate, Kevin_Ambush, Kevin_Dodge, Kevin_Awareness,
		/// <summary>
		/// Lucy runs from 0x3c (60) to 70, which is past Linda's last value of 50.
		/// </summary>
		Lucy_FireRay = 0x3c, Lucy_ProtectiveWard, Lucy_Decoy, Lucy_SoulSacrifice, Lucy_RageUse, Lucy_Tornado, Lucy_FireBlast,
		Lucy_FireBallRadius, Lucy_Meteor, Lucy_TrippleTornado, Lucy_MageWill,
	}
}
