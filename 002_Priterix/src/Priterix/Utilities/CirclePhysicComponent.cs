/*
 * Lets code set the radius and offset of a CircleCollider2D assigned in the inspector.
 */
namespace Priterix.Utilities {
    using UnityEngine;

    public class CirclePhysicComponent : MonoBehaviour {
        [SerializeField] private CircleCollider2D collider_;

        public void InitializeCircleCollider(float radius, Vector2 offset) {
            collider_.radius = radius;
            collider_.offset = offset;
        }
    }
}
