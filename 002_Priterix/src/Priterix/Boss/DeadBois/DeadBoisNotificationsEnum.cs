/*
 * Codes of the Dead Bois boss's HFSMs: the state ids of a breakable root's HFSM (HitableRootHFSM)
 * and the events that drive it and the boss's slide attack selection. The event values are the raw
 * codes of the same transitions elsewhere: a root killed by an attacker dies on 17 like any
 * destructible, an animation's end comes from the clip as ANIMATION_COMPLETE (46), a root acquired
 * from the pool again restarts on 75 (ACTIVATE), and DeadBoisHFSM's Slide Attack Select leaves on 80
 * for slide 01 and 81 for slide 02. The dying of the roots once the boss died has no code of its
 * own elsewhere, so it takes a free one, and the state ids sit apart from every event code.
 */
namespace Priterix.Boss.DeadBois
{
	public enum DeadBoisNotificationsEnum
	{
		#region Events

		ATTACKER_ROOT = 17,
		ANIMATION_END_DONE = 46,
		RESPAWN = 75,
		SLIDE_ATTACK_01 = 80,
		SLIDE_ATTACK_02 = 81,
		DIE_AFTER_ROOT_DIED = 155,

		#endregion

		#region States

		INITIAL = 1101,
		BEHAVIOR = 1102,
		IN_ROOM = 1103,
		SPAWN = 1104,
		STAND = 1105,
		DIE = 1106,
		DEAD = 1107,
		DIG_AFTER_ROOT_DIED = 1108,
		ROOT_DESTRUCTION = 1109,

		#endregion
	}
}
