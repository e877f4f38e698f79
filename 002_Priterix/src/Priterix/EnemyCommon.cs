/*
 * Event codes shared by enemies that are pushed from a component rather than by a state: the
 * ShieldComponent tells the enemy's HFSM that its shield took damage or broke. No generated HFSM
 * uses these codes for another transition.
 */
namespace Priterix
{
	public static class EnemyCommon
	{
		public enum EnemyLocalEventEnum
		{
			shieldDamaged = 150,
			shieldDestroyed = 151,
		}
	}
}
