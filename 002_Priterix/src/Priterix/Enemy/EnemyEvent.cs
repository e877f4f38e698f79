/*
 * Event codes that the shared enemy states push into (or read from) an enemy's HFSM. The values
 * are the raw codes of the same transitions in the generated enemy HFSMs: a move or stand is over
 * on 46, a skipped spawn goes on to the behaviour on 11, an attack starts on 83 and a halt comes
 * on 132. The ice absorber's notifications and the allies' retreat (PetFindingEnemySpawner) have
 * no transition in the generated HFSMs, so they take free codes.
 */
namespace Priterix.Enemy
{
	public enum EnemyEvent
	{
		SpawnDone = 11,
		MoveDone = 46,
		AttackStarted = 83,
		Halt = 132,
		IaFirstTimeNotify = 152,
		IaToSummonNotify = 153,
		Run = 154,
	}
}
