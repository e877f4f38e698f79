/*
 * Loot value levels with explicit numbers: None is 0, Low is 20 and High is 30.
 */
namespace Priterix.LevelGeneration.Merovingian {
	public enum TileContainerLootValueEnum {
		None = 0,
		Low = 20,
		High = 30
	}
}
