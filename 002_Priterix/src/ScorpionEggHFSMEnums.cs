/*
 * Codes of the scorpion egg HFSM (ScorpionEggHFSM) and of ScorpionEgg, which pushes its events:
 * state ids, the parallel and thread indices, and the event codes. PopTransition (the egg is spawned
 * again, back to Initial) and HealthZero (the egg dies) keep the project's codes 75 and 17 for the
 * same transitions; Any is the event-free code -1.
 */
namespace ZenraRen
{
	public enum EventCodeEnum
	{
		Any = ConstValues.kNoEvent_EventCode,
		HealthZero = 17,
		PopTransition = 75,
	}

	public enum StateCodeEnum
	{
		ROOT = -1,
	}

	public enum StateTypeEnum
	{
		// The thread index a child is added to.
		Initial = 0,
	}

	public enum HFSMParallelEnum
	{
		Main = 0,
	}
}

public enum ScorpionEggStateCodeEnum
{
	Initial = 0,
	Main = 1,
	Idle = 2,
	Die = 3,
}
