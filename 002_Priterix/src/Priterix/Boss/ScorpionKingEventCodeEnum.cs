/*
 * Event codes that the scorpion bosses' states push into their HFSMs. The values are the raw codes
 * of the same transitions in the generated HFSMs: in ScorpionKingHFSM the behaviour choice and the
 * chase leave on 101 for the poison orb shot and on 102 for the melee (dig) branch, Check for Eggs
 * leaves on 106 for the egg throw and on 127 (like Check for Babies) to spawn babies; the reach
 * state pushes 103 below a reach distance of 4 and 104 from 4 on (as DeadBoisHFSM reads them).
 */
namespace Priterix.Boss
{
	public enum ScorpionKingEventCodeEnum
	{
		THROWPOISONORB_MELEE = 101,
		BEHAVIORCHOOSE_MELEE = 102,
		ShortRangeReachedReach = 103,
		LongRangeReachedReach = 104,
		THROWEGG = 106,
		SPAWN = 127,
	}
}
