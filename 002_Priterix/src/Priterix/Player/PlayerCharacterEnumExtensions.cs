/*
 * PlayerCharacterEnum helpers: the narrative entity that plays each character, and the name the
 * analytics report it under.
 */
using System;
using Priterix.Narrative;

namespace Priterix.Player
{
	/// <summary>
	/// Maps each playable character to a narrative entity through a fixed switch and takes its
	/// analytics label from the enum member name; both methods are stateless.
	/// </summary>
	public static class PlayerCharacterEnumExtensions
	{
		#region Methods
		public static EntityEnum GetEntityEnum(this PlayerCharacterEnum character)
		{
			switch (character)
			{
				case PlayerCharacterEnum.FATHER: return EntityEnum.Father;
				case PlayerCharacterEnum.SON_01: return EntityEnum.Son01;
				case PlayerCharacterEnum.SON_02: return EntityEnum.Son02;
				case PlayerCharacterEnum.DAUGHTER_01: return EntityEnum.Daughter01;
				case PlayerCharacterEnum.DAUGHTER_02: return EntityEnum.Daughter02;
				case PlayerCharacterEnum.COUSIN: return EntityEnum.Cousin;
				// Any unlisted value, such as a newly added character or a cast integer, throws
				// with that value's name, so each new character needs a case here.
				default: throw new NotImplementedException(character.ToString());
			}
		}

		public static string GetAnalyticsName(this PlayerCharacterEnum character)
		{
			// SON_01 reports as "SON_01", so renaming a member changes the reported name.
			return character.ToString();
		}
		#endregion
	}
}
