/*
 * Something that seeks targets (an enemy, a combat pet): EnemySenseComponent pushes its in-sense
 * and not-in-sense events to the seeker's HFSM and listens to hits on its health component.
 */
using ZenraRen;

namespace Priterix.AI
{
	public interface ISeeker
	{
		#region Properties

		HFSMComponent pHFSM { get; }

		HealthComponent pHealthComponent { get; }

		#endregion
	}
}
