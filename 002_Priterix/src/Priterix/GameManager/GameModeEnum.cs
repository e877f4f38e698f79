/*
 * Distinguishes normal play (0) from editor mode (1).
 */
namespace Priterix.GameManager {
	public enum GameModeEnum {
		GameMode = 0,
		EditorMode = 1
	}
}
