/*
 * Spins its transform in place or moves it around an orbit point each frame, using fields that
 * other code sets rather than the Inspector. Without orbiting it turns at m_speed degrees per
 * second. With orbiting it either rotates around the point, or steps an angle and then places or
 * pushes the object along it.
 */
using UnityEngine;
using Valrarel.Utilities;

namespace Priterix {

    public class RotationComponent : MonoBehaviour {

        [SerializeField]
        private TimeType time_type_;

        private Transform m_transform;
        [HideInInspector]
        public float m_speed;
        [HideInInspector]
        public bool rotate_right_;
        [HideInInspector]
        public bool is_orbiting_;
        [HideInInspector]
        public Transform orbit_point_;
        [HideInInspector]
        public float orbit_angle_;
        [HideInInspector]
        public bool no_rotation_orbit_;
        [HideInInspector]
        public MovementComponent movement_component_;
        [HideInInspector]
        public float orbit_speed_;
        [HideInInspector]
        public float base_angle_;
        [HideInInspector]
        public float offset_from_point_;

        private void Awake() {
            m_transform = GetComponent<Transform>();
        }

        private void Update() {
            if (is_orbiting_) {
                if (no_rotation_orbit_) {
                    Orbit();
                } else {
                    // orbit_angle_ is in radians per frame and is not scaled by delta time.
                    m_transform.RotateAround(orbit_point_.position, new Vector3(0, 0, rotate_right_ ? -1 : 1), orbit_angle_ * Mathf.Rad2Deg);
                }
            } else {
                m_transform.Rotate(Vector3.back, m_speed * (rotate_right_ ? -1f : 1) * Time.GetTimeData(time_type_).pDeltaTime);
            }
        }

        private void Orbit() {
            // The angle grows by a fixed step each frame, and rotate_right_ is not consulted here.
            base_angle_ += orbit_angle_;
            Vector2 dir = Valrarel.Utilities.MathUtility.RadianToVector(base_angle_);
            Vector3 target_position = orbit_point_.position + (Vector3)(dir * offset_from_point_);
            if(movement_component_ != null) {
                // With a movement component, the direction times orbit_speed_ is added as speed
                // instead of placing the object on the circle.
                movement_component_.AddSpeed(orbit_speed_ * dir);
            }
            else {
                transform.position = target_position;
            }
        }
    }
}
