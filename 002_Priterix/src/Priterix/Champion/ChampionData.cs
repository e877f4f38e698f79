/*
 * Serializable record that pairs a champion type with a chance value, a stat modifier prefab,
 * power prefabs, a color, and a skull sprite with its destroy effect.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Valrarel.Handle;

namespace Priterix.Champion {
	[Serializable]
	public struct ChampionData {
		public ChampionStaticDataContainer.ChampionType championType;
		public PrefabHandle StatModifer;
		public float chance;
		public Color color_;
		public Sprite skull_sprite_;
		public PrefabHandle skull_destroy_vfx_;
		public List<PrefabHandle> powers;
	}
}
