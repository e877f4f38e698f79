/*
 * Difficulty tiers for enemy patterns: easy, normal and hard.
 */
namespace Priterix.LevelGeneration.Smith {
	public enum EnemyPatternDifficulty {
		Easy,
		Normal,
		Hard
	}
}
