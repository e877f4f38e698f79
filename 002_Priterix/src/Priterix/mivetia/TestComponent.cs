/*
 * Drops a soul at spawn_point_, heading right, when H is pressed; ExecuteInEditMode lets this
 * Update run in the editor too.
 */
using Priterix.Loot;
using UnityEngine;

namespace Priterix.mivetia {
	[ExecuteInEditMode]
	public class TestComponent : MonoBehaviour {
		[SerializeField] private Transform spawn_point_;

		void Update() {
			if (Input.GetKeyDown(KeyCode.H)) {
				LootStaticDataContainer.sSingleton.DropSoul(spawn_point_.position, Vector2.right);
			}
		}
	}
}
