/*
 * Generated event codes of the tutorial HFSM project settings (TutorialHFSM, TutorialManager, tutorial
 * signs and spawners). TUTORIAL_END matches the raw code 19 of TutorialHFSM's State29 -> Unloading.
 */
public enum TutorialHFSMProjectSettings_EventsEnum
{
	// The active tutorial popup is done (its input was performed).
	ESCAPE = 1,
	// Tutorial signs: show a popup.
	RUNE_POPUP = 2,
	MOVE_POPUP = 3,
	ROLL_POPUP = 4,
	SHIELD_POPUP = 5,
	ATTACK_POPUP = 6,
	INTERACT_POPUP = 7,
	SHRINE_POPUP = 8,
	RELIC_POPUP = 9,
	// Tutorial path blocks.
	UNBLOCK_PASS = 10,
	VISIT_ALL_ONCE = 11,
	QUEST_COMPLETE = 13,
	ALL_NODES_VISITED = 14,
	// The level matrix is unloading.
	TUTORIAL_END = 19,
	CHECKPOINT_REACHED = 37,
	Restart = 38,
	// The steps' checks, which unblock the paths: the rune taken (Paths unblocked 1 -> 2), the shrine's blessing (3 -> 4),
	// the relic gathered (5 -> 6) and checked (6 -> 7).
	CheckRune = VISIT_ALL_ONCE,
	CheckMartyre = 12,
	RelicGathered = ALL_NODES_VISITED,
	CheckRelic = 17,
}
