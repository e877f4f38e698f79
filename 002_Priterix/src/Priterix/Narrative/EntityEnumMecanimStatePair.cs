/*
 * Serializable pair of an entity and the Mecanim state name it plays.
 */
using System;
namespace Priterix.Narrative
{
	[Serializable]
	public class EntityEnumMecanimStatePair : Valrarel.Pair<EntityEnum, string>
	{
		public EntityEnumMecanimStatePair(EntityEnum entity, string state) : base (entity, state){}

	}
}
