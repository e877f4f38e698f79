/*
 * EntityEnum helpers: the playable character an entity plays (the reverse of
 * PlayerCharacterEnumExtensions.GetEntityEnum).
 */
using System;
using Priterix.Player;

namespace Priterix.Narrative
{
	public static class EntityEnumExtensions
	{
		#region Methods
		/// <summary>
		/// Maps a family entity to the playable character it plays. Any entity outside the six
		/// family members listed throws, so callers must pass only those.
		/// </summary>
		public static PlayerCharacterEnum GetPlayerCharacterEnum(this EntityEnum entity)
		{
			switch (entity)
			{
				case EntityEnum.Father: return PlayerCharacterEnum.FATHER;
				case EntityEnum.Son01: return PlayerCharacterEnum.SON_01;
				case EntityEnum.Son02: return PlayerCharacterEnum.SON_02;
				case EntityEnum.Daughter01: return PlayerCharacterEnum.DAUGHTER_01;
				case EntityEnum.Daughter02: return PlayerCharacterEnum.DAUGHTER_02;
				case EntityEnum.Cousin: return PlayerCharacterEnum.COUSIN;
				// The exception message is the entity's name, so a log shows which value reached
				// the switch.
				default: throw new NotImplementedException(entity.ToString());
			}
		}
		#endregion
	}
}
