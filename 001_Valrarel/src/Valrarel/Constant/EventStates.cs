/*
 * HFSM event codes grouped by what raises them, as the dark claw's and dark shaman's HFSMs
 * (DarkClawHFSM, DarkShamanHFSM) and their states read and push them. The values keep the raw codes
 * of the same transitions in the other enemy HFSMs (e.g. MasherGoblinHSFM, built on the same state
 * ids); the shaman's decision events have codes of their own.
 */
namespace Valrarel.Constant
{
	/// <summary>
	/// Events of the enemy's animations: hit, end of a hit or an attack clip, corpse throw, halt.
	/// </summary>
	public enum AnimationEventState
	{
		HIT_END = 11,
		PREPARE = 17,
		HIT = 94,
		HALT = 132,
	}

	/// <summary>
	/// Events of the enemy's guard: life start, screen, sense and the end of a timed move.
	/// </summary>
	public enum GuardEventState
	{
		// Event-free: Initial passes straight on.
		INIT_DONE = -1,
		ENEMY_OUT_OF_SCREEN = 17,
		CHECK_ROARING_SYMBOL = 33,
		CHECK_ENEMY_IN_SENSE = 35,
		CHECK_ENEMY_OUT_OF_SENSE = 36,
		CHECK_ENEMY_MOVE = 46,
		// Back to Initial (the pooled enemy is acquired again).
		ENEMY_IN_SCREEN = 75,
	}

	/// <summary>
	/// Events a deciding state pushes to choose its sibling.
	/// </summary>
	public enum HFSMEventState
	{
		CHILD_ATTACK = 101,
		CHILD_MOVE_AROUND_PLAYER = 102,
		NEW_ENEMY_CORPSE_GRAB = 103,
	}
}
