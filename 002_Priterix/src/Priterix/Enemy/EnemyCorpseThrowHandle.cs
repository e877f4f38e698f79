/*
 * Throw effect asset that also carries the material for a thrown enemy corpse.
 */
using UnityEngine;
using Priterix.VFX;

namespace Priterix.Enemy {
	public class EnemyCorpseThrowHandle : ThrowEffectHandleAsset {
		[SerializeField] private Material corpse_material_;

		public Material pCorpseMaterial {
			get { return this.corpse_material_; }
		}
	}
}
