/*
 * HFSM event codes named by their number (ECode46 is event code 46), as the generated enemy HFSMs
 * (BatHFSM, ChainBallHFSM) and their states read and push them.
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
	}
}
