/*
 * Generated event codes of the tutorial HFSM project settings (TutorialHFSM, TutorialManager, tutorial
 * signs and spawners). TUTORIAL_END matches the raw code 19 of TutorialHFSM's State29 -> Unloading.
 */
public enum TutorialHFSMProjectSettings_EventsEnum
{
	// The level matrix is unloading.
	TUTORIAL_END = 19,
	CHECKPOINT_REACHED = 37,
	Restart = 38,
	CheckRune = 39,
	CheckMartyre = 40,
	CheckRelic = 41,
	RelicGathered = 42,
}
