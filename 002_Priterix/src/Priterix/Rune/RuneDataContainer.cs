/*
 * A character's rune table: the RuneData of every rune it can slot, found by rune type.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Priterix.Rune
{
	public class RuneDataContainer : ScriptableObject
	{
		#region <serialized>

		[SerializeField] private List<RuneData> runes_ = new List<RuneData>();

		#endregion </serialized>

		#region <public>

		public RuneData GetRuneData(RuneTypeEnum rune_type)
		{
			for (int i = 0; i < this.runes_.Count; i++)
			{
				if (this.runes_[i].rune_type_ == rune_type)
				{
					return this.runes_[i];
				}
			}

			return null;
		}

		#endregion </public>
	}
}
