/*
 * Event codes of the player AI HFSM (PlayerAIHFSM): AIPlayerInputControllerComponent sends the
 * player to a position, back to normal control or to a stand, and PlayerAI_MoveState reports that
 * the target is reached (carrying the target).
 */
namespace Priterix.Player.AI
{
	public enum AIPlayerEvents
	{
		AI_TO_POSITION = 0,
		AI_TO_NORMAL_CONTROL = 1,
		AI_TO_STAND = 2,
		TARGET_REACHED = 3,
	}
}
