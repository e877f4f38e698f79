/*
 * Basic creature states: standing, moving or dead.
 */
namespace Priterix.Objects {
	public enum CreatureState {
		Stand,
		Move,
		Dead,
	}
}
