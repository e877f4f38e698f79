/*
 * Event codes that PlayerInputControllerManager pushes into the player's HFSM from the input. The
 * values are the raw codes of the same transitions in the generated player HFSMs (Stand to Move on
 * 1, Move to Stand on 2, the roll on 118); the roll button's release and any move input (which
 * keeps the character from sheathing) have no transition of their own, so they take free codes.
 */
namespace Priterix.Player.Input
{
	public enum PlayerHFSMEventEnums
	{
		Move = 1,
		StopMoving = 2,
		NotInactive = 108,
		Roll = 118,
		RollUp = 119,
	}
}
