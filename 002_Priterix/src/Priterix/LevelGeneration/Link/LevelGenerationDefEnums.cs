/*
 * Selectors for gizmo colors and gizmo sprites by map object kind.
 */
using UnityEngine;
using Valrarel;

namespace Priterix.LevelGeneration.Link {
	public enum GizmoColorEnum {
		Player, Escortee
	}
	public enum GizmoSpriteEnum {
		Player,
		Escortee,
		Shrine,
		Chest,
		HPPotion,
	}
}
