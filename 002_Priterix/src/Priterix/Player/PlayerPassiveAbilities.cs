/*
 * A character's passive abilities (its upgrade-tree nodes): each upgrade enum with the stat that
 * holds its rank. A node whose rank is zero is still locked.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Valrarel.Data;

namespace Priterix.Player
{
	[Serializable]
	public class PlayerPassiveAbilities
	{
		[Serializable]
		public class PassiveAbility
		{
			public PlayableCharacterUpgradeEnum upgrade_enum_;

			public StatAssetBase statUpgradeAsset;
		}

		#region <serialized>

		[SerializeField] private List<PassiveAbility> passive_abilities_ = new List<PassiveAbility>();

		#endregion </serialized>

		#region <public>

		public PassiveAbility GetPassiveAbility(PlayableCharacterUpgradeEnum upgrade_enum)
		{
			for (int i = 0; i < this.passive_abilities_.Count; i++)
			{
				if (this.passive_abilities_[i].upgrade_enum_ == upgrade_enum)
				{
					return this.passive_abilities_[i];
				}
			}

			return null;
		}

		public bool IsLocked(PlayableCharacterUpgradeEnum upgrade_enum)
		{
			PassiveAbility passive_ability = this.GetPassiveAbility(upgrade_enum);
			return passive_ability == null || passive_ability.statUpgradeAsset.GetValue() == 0;
		}

		#endregion </public>
	}
}
