
/*
 * Loot categories numbered from 0, with None set to -1 below them.
 */
namespace Priterix.Loot {
	public enum LootTypeEnum {
		None = -1,
		DivineRelic = 0x00,
		PassiveItem = 0x01,
		CommonPart = 0x02,
		Energy = 0x03,
		Rune = 0x04,
		HealthGlobe = 0x05,
		Powerup = 0x06,
		Soul = 0x07,
		RarePart = 0x08,
	}
}
