/*
 * EntityMecanimStateEnum helpers: the name of the entity animator's state for each value (the
 * value's own name, e.g. 'Casual_Move_Normal_Up').
 */
namespace Priterix.Narrative
{
	public static class EntityMecanimStateEnumExtensions
	{
		#region Methods
		public static string GetEntityMecanimStateName(this EntityMecanimStateEnum state)
		{
			return state.ToString();
		}
		#endregion
	}
}
