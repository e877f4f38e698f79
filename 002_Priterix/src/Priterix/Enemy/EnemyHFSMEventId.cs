/*
 * Event codes that EnemyBase pushes to its enemy HFSM. The values are the raw codes of the same
 * transitions in the generated enemy HFSMs: 75 resets a pooled enemy to its initial state, 33
 * leaves Out of Screen for Main, 94 leads to the Hit state and 17 to the Die / Corpse Throw state.
 */
namespace Priterix.Enemy
{
	public static class EnemyHFSMEventId
	{
		#region Constants

		public const int INITIALIZE_ENEMY = (int)Priterix_EventsEnum.ACTIVATE;
		public const int SCREEN_VISIBILITY = 33;
		public const int ON_HIT = 94;
		public const int ENTER_DEAD_STATE = 17;

		#endregion
	}
}
