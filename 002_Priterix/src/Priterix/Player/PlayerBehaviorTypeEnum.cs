/*
 * Event codes that a character's own class pushes into its HFSM: Lucy's rage ends when her focus
 * runs out (RageForm to RageEnd in LucyHFSM).
 */
namespace Priterix.Player
{
	public enum PlayerBehaviorTypeEnum
	{
		FinishFocus = 147,
	}
}
