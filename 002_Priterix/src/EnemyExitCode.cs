/*
 * Codes of the Spitter Worm and Vomiter Goblin HFSMs (SpitterWormHFSM, VomiterGoblinHFSM) and of the
 * states that push their events (SpitterWormStandState, JumpState): the event codes keep the
 * project's raw codes of the same transitions in the other enemy HFSMs (33 enters the screen, 35/36
 * sense, 39/87 reach, 46 a state is done, 11 an animation ends, 94 hit, 17 dies, 75 resets to
 * Initial, 101/102 the after-attack choice of SpitterWormAfterAttckState); the state ids keep the
 * common enemy ids where the state is the common one and sit apart from every event code otherwise.
 */
public enum EnemyExitCode
{
	#region Events

	// ROOT's id and the event-free transition code.
	Empty = -1,
	EnemyAttack = 11,
	EnemyDie = 17,
	EnemyInScreen = 33,
	EnemyInSense = 35,
	EnemyOutOfSense = 36,
	EnemyInReach = 39,
	EnemyOK = 46,
	StandDone = 47,
	EnemyReset = 75,
	EnemyOutOfReach = 87,
	EnemyHit = 94,
	SpitterWormStand = 101,
	SpitterWormRandomMove = 102,

	#endregion

	#region States

	EnemyOutOfScreenWait = 224,
	InScreen = 340,
	EnemyMain = 341,
	OutOfReach = 359,
	EnemyMoveToTarget = 370,
	OutOfSense = 428,
	InSense = 429,
	EnemyOutOfSenseStand = 430,
	EnemyOutOfSenseRandomMove = 431,
	Behavior = 535,
	EnemyRedoState = 563,
	EnemyDead = 655,
	Initial = 1075,
	SpitterWormOutOfSenseStand = 2001,
	SpitterWormOutOfSenseRandomMove = 2002,
	SpitterWormMoveToPlayer = 2003,
	SpitterWormInReach = 2004,
	SpitterWormAttackStart = 2005,
	SpitterWormAttack = 2006,
	SpitterWormInReachStand = 2007,
	SpitterWormAfterAttack = 2008,
	SpitterWormInReachRandomMove = 2009,
	SpitterWormDie = 2010,
	SpitterWormHit = 2011,
	VomiterGoblinOutOfSense = 2101,
	VomiterGoblinInSense = 2102,
	VomiterGoblinInReach = 2103,
	VomiterGoblinStand = 2104,
	VomiterGoblinAttackStart = 2105,
	VomiterGoblinAttack = 2106,
	VomiterGoblinDie = 2107,
	VomiterGoblinDead = 2108,
	VomiterGoblinInitial = 2109,

	#endregion
}
