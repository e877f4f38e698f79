/*
 * Event codes of the archer goblin's HFSM (ArcherGoblinHFSM) and of the archer goblin and companion
 * states that push them, as plain ints. They keep the raw codes of the same transitions in the other
 * enemy HFSMs: 33 the enemy becomes active on screen, 35/36 it starts/stops tracking its target,
 * 39 in reach, 46 a timed state is finished, 11 an animation is over, 94 hit, 17 corpse throw,
 * 75 back to Initial, 132 halt, 101/102 the behaviour choice. Leaving the screen while aiming has a
 * code of its own.
 */
public static class Transition
{
	public const int sAnimationEnd = 11;
	public const int sIsCorpseThrow = 17;
	public const int sInitialized = 33;
	public const int sIsTracking = 35;
	public const int sIsNotTracking = 36;
	public const int sIsInReachDistance = 39;
	public const int sFinished = 46;
	public const int sReset = 75;
	public const int sIsHit = 94;
	public const int sSkillShot = 101;
	public const int sSkillShotAvoied = 102;
	public const int sIsInScreen = 132;
	public const int sIsOutOfScreen = 171;
}
