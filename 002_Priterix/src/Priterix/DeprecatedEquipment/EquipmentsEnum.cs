/*
 * Identifies equipment by explicit numeric codes, grouped in blocks by name prefix.
 */
namespace Priterix.DeprecatedEquipment {
	public enum EquipmentsEnum {
		/// <summary>
		/// The Common values step by 100 (100 to 500), and each other prefix starts its own block,
		/// such as Father at 8001 and 8101.
		/// </summary>
		None = 0x00,
		Common_Armor = 0x64,
		Common_Energy = 0xC8,
		Common_EnergyRegenSpeed = 0x12C,
		Common_CritChance = 0x190,
		Common_CritDamage = 0x1F4,
		Cousin_Empty = 0x7D1,
		Daughter1_AttackRange = 0xFA1,
		Daughter1_SAttackChargeTimeDown = 0x1005,
		Daughter2_Empty = 0x1771,
		Father_EnergyUse = 0x1F41,
		Father_SAttackPushUp = 0x1FA5,
		Son1_Empty = 0x2711,
		Son2_AttackSpeed = 0x2EE1,
		Son2_RollSpeed = 0x2F45
	}
}
