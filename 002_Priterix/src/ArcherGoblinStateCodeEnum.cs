/*
 * State ids and thread index of the archer goblin's HFSM (ArcherGoblinHFSM). The common enemy states
 * keep the ids they have in the other enemy HFSMs; the archer's own states take ids of their own.
 */
public enum ArcherGoblinStateCodeEnum
{
	ROOT = -1,
	// The first and only thread of a state that is not parallel.
	Parallel0 = 0,
	InScreen = 340,
	OutOfSense = 428,
	InSense = 429,
	Stand = 430,
	RandomMove = 431,
	InScreenBehavior = 535,
	Hit = 536,
	CorpseThrow = 562,
	HitRedo = 563,
	Dead = 655,
	Initial = 1075,
	Halt = 1219,
	AttackStart = 2301,
	AttackShoot = 2302,
	ConditionsEnd = 2303,
	AttackAim = 2304,
	BehaviorChoose = 2305,
	AttackShootStart = 2306,
}
