/*
 * Lets code set the size and offset of a BoxCollider2D assigned in the inspector.
 */
namespace Priterix.Utilities {
    using UnityEngine;

    public class BoxPhysicComponent : MonoBehaviour {
        [SerializeField] private BoxCollider2D collider_;

        public void InitializeBoxCollider(Vector2 size, Vector2 offset) {
            collider_.size = size;
            collider_.offset = offset;
        }
    }
}
