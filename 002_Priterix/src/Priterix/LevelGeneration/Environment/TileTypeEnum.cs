/*
 * Tile kinds: ground, wall, roof or nothing, valued 0 to 3.
 */
namespace Priterix.LevelGeneration.Environment {
	public enum TileTypeEnum {
		Ground,
		Wall,
		Roof,
		Nothing,
	}
}
