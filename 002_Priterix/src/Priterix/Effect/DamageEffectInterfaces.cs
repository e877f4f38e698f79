/*
 * Enumerations for damage type, range, owner category and halt kind.
 */
using UnityEngine;
using System;
using Valrarel;

namespace Priterix.Effect {
	public enum DamageTypesEnum {
		Physical,
		Poison,
		Fire,
		Magical,
	}
	public enum DamageRangeEnum {
		Melee,
		Range,
	}
	public enum DamageOwnerCategoryEnum {
		/// <summary>
		/// Cheat is pinned to 6, so Companion takes 7 and Event takes 8.
		/// </summary>
		Player, NormalEnemy, Champion, Boss, Hazard, Cheat = 0x06, Companion, Event
	}
	public enum HaltType {
		Freez,
		Corrupt,
	}
}
