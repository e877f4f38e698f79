/*
 * Callback signature invoked with the enemy concerned.
 */
namespace Priterix.Enemy {
	public delegate void EnemyDeadDelegate(EnemyBase enemy);
}
