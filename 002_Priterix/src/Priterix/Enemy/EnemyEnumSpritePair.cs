/*
 * Serializable pairing of an enemy character value with a sprite, built on the generic Pair base.
 */
using Valrarel;
using System;
using UnityEngine;

namespace Priterix.Enemy {
	[Serializable]
	public class EnemyEnumSpritePair : Pair<EnemyCharacterEnum, Sprite> {
		public EnemyEnumSpritePair(EnemyCharacterEnum enemy_character_enum, Sprite sprite) : base(enemy_character_enum, sprite) {
		}
	}
}
