/*
 * Declares the three outcomes of a tank path search and a bit-flag set recording which kinds of
 * actor may pass through a door.
 */
using UnityEngine;
using System;
using Priterix;
using Priterix.LevelGeneration;
using Priterix.InputHandling;
using Priterix.Effect;
using Priterix.GameManager;
using Priterix.Enemy;
using Priterix.Narrative;
using Priterix.Planner;
using Priterix.AI;
using Priterix.LevelGeneration.Merovingian;
using Priterix.Hazard;
using Priterix.Stat;
using Priterix.VFX;
using Priterix.Inventory;
using Priterix.Loot;


namespace Priterix.AI.Pathfinding {
	public enum TankPathSearchResult {
		Found, Pending, Failed
	}
	/// <summary>
	/// Each member is its own bit, so values combine with |; for example, Player | NPC is 1 | 4 =
	/// 5.
	/// </summary>
	[Flags]
	public enum TankDoorPassingEnum {
		Player	= 1 << 0,
		Enemy	= 1 << 1,
		NPC		= 1 << 2,
	}
}
