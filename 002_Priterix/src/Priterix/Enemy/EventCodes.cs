/*
 * Event codes of the enemy HFSMs written by hand (DarkWormHFSM) and of the states they share with
 * the generated ones. The values are the raw codes the generated enemy HFSMs and the shared enemy
 * states use for the same transitions: e.g. EnemyMoveToTargetState pushes 46 when its move ends,
 * EnemyOutOfReachState 39 and EnemyInReachState 87, HealthComponent 94 on a hit, and
 * JellyOutOfMinimumDistance 88 when the target is out of the minimum distance.
 */
namespace Priterix.Enemy
{
	public static class EventCodes
	{
		#region Constants

		// End of a hit without its animation (Hit to Hitable), or of a timed state.
		public const int sEnemyHitNoAnimation = 11;
		// Dead: to the corpse throw.
		public const int sEnemyDead = 17;
		// Out of Screen to Main.
		public const int sBoundsOnScreenStart = 33;
		// Out of Sense to In Sense, and back.
		public const int sEnemyFoundTarget = 35;
		public const int sEnemyLostTarget = 36;
		// Out of Reach to In Reach, and back.
		public const int sEnemyReachedTarget = 39;
		public const int sEnemyOutOfReachTarget = 87;
		// A move, a stand or a halt is over.
		public const int sMovementStop = 46;
		// Back to the initial state (pooled enemy released / acquired again).
		public const int sBoundsOnScreenStop = 75;
		// The target left the minimum distance: from the move-away branch to the random move.
		public const int sMinimumReachState = 88;
		// Hit.
		public const int sEnemyHit = 94;
		// Halt (stun, freeze).
		public const int sContainerEnemy_HaltEnemy = 132;

		#endregion
	}
}
