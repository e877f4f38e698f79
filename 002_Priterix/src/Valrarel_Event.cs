/*
 * Event codes the Valrarel components raise into an enemy HFSM, as ChargerHFSM uses them, as plain
 * ints. Component_OnBecameInvisible takes the enemy back to Initial with the project's reset code 75,
 * the code EnemyBase pushes when a pooled enemy is initialized again.
 */
public static class Valrarel_Event
{
	public const int Component_OnBecameInvisible = 75;
}
