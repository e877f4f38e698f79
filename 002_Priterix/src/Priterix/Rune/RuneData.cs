/*
 * What one rune does to its player: the stat modifiers it adds while slotted (to the player's stats,
 * or straight to the character's stat assets), the effect package it gives an attack, the prefabs
 * it spawns, its chance and its named parameters and stats.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Valrarel.Data;
using Valrarel.Handle;
using Priterix.Effect;
using Priterix.Stat;

namespace Priterix.Rune
{
	[Serializable]
	public class RuneData
	{
		[Serializable]
		public class EffectPrefab
		{
			public RuneEffectTypes effect_type_;
			public PrefabHandle prefab_handle_;
		}

		[Serializable]
		public class Parameter
		{
			public string name_;
			public float value_;
		}

		[Serializable]
		public class RuneStat
		{
			public StatEnum stat_enum_;
			public StatAssetBase stat_;
		}

		#region <serialized>

		public RuneTypeEnum rune_type_;

		public StatEnumModifier[] modifiers;

		public StatEnumModifier[] directModifiers;

		public EffectAssetPackage effectPackage;

		public PrefabHandle prefab_handle;

		public float Chance;

		[SerializeField] private List<EffectPrefab> effect_prefabs_ = new List<EffectPrefab>();

		[SerializeField] private List<Parameter> parameters_ = new List<Parameter>();

		[SerializeField] private List<RuneStat> stats_ = new List<RuneStat>();

		#endregion </serialized>

		#region <public>

		public PrefabHandle GetEffectPrefabHandle(RuneEffectTypes effect_type)
		{
			for (int i = 0; i < this.effect_prefabs_.Count; i++)
			{
				if (this.effect_prefabs_[i].effect_type_ == effect_type)
				{
					return this.effect_prefabs_[i].prefab_handle_;
				}
			}

			return null;
		}

		public float GetParameter(string name)
		{
			for (int i = 0; i < this.parameters_.Count; i++)
			{
				if (this.parameters_[i].name_ == name)
				{
					return this.parameters_[i].value_;
				}
			}

			throw new KeyNotFoundException("Rune " + this.rune_type_ + " has no parameter '" + name + "'");
		}

		public StatAssetBase GetStat(StatEnum stat_enum)
		{
			for (int i = 0; i < this.stats_.Count; i++)
			{
				if (this.stats_[i].stat_enum_ == stat_enum)
				{
					return this.stats_[i].stat_;
				}
			}

			return null;
		}

		// The rune's modifier of that stat (among modifiers).
		public StatModifier GetModifier(StatEnum stat_enum)
		{
			for (int i = 0; i < this.modifiers.Length; i++)
			{
				if (this.modifiers[i].pStatEnum == stat_enum)
				{
					return this.modifiers[i].pStatModifier;
				}
			}

			return null;
		}

		#endregion </public>
	}
}
