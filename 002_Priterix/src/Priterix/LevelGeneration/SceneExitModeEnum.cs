/*
 * Scene exit results: Done is 0 and Fail is 100 (0x64).
 */
namespace Priterix.LevelGeneration{
	public enum SceneExitModeEnum{
		Done = 0x00,
		Fail = 0x64,
	}
}
