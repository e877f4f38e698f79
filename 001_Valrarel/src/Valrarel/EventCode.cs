/*
 * HFSM event codes named by their number (ECode46 is event code 46), as the generated enemy HFSMs
 * (BatHFSM, ChainBallHFSM) and their states read and push them, and the same codes under the names
 * the goblin queen's HFSM (GoblinQueenHFSM) and states use.
 */
namespace Valrarel
{
	public enum EventCode
	{
		ECode11 = 11,
		ECode17 = 17,
		ECode33 = 33,
		ECode35 = 35,
		ECode36 = 36,
		ECode39 = 39,
		ECode46 = 46,
		ECode75 = 75,
		ECode87 = 87,
		ECode94 = 94,
		ECode132 = 132,

		#region Named codes
		// Wait Out of Screen -> Main (the enemy became visible).
		OUT_OF_SCREEN = ECode33,
		IN_SENSE = ECode35,
		OUT_OF_ENTIRE_SENSE = ECode36,
		IN_MELEE_RANGE = ECode39,
		OUT_OF_MELEE_RANGE = ECode87,
		// A timed or moving state is done.
		ANIMATION_END = ECode46,
		// An attack animation is over.
		ATTACK_END = ECode11,
		TAKE_DAMAGE = ECode94,
		HEALTH_DEPLETED = ECode17,
		// Back to Initial (the pooled enemy is acquired again).
		FINISH_LEVEL = ECode75,
		#endregion
	}
}
