/*
 * Moves a sprite against camera motion to create parallax, and runs in the editor as well as in
 * play. While is_editing_ is set, UpdatePosition stores the camera position and the sprite's local
 * position as the rest pose. The camera position is relative to static_parent_ when one is set.
 * Otherwise it places the sprite at that rest pose, plus the scaled and clamped camera offset on
 * each enabled axis. Update drives this in edit mode, FixedUpdate in play mode, so only one of
 * them acts.
 */
namespace Priterix.Utilities {
    using UnityEngine;
    using Priterix.CameraManager;

    [ExecuteInEditMode]
    public class ParallaxSprite : MonoBehaviour {
        /// <summary>
        /// Leave this on while placing the sprite so the rest pose follows it; turn it off to let
        /// the parallax move it.
        /// </summary>
        [SerializeField] private bool is_editing_ = true;
        [SerializeField] private bool x_parallax_;
        [SerializeField] private bool y_parallax_;
        [SerializeField] private float x_slowing_factor_;
        [SerializeField] private float y_slowing_factor_;
        [SerializeField] private Transform static_parent_;
        /// <summary>
        /// Rest pose stored while editing; serialized so the pose recorded in the editor is kept
        /// for play mode.
        /// </summary>
        [SerializeField, HideInInspector] private Vector2 camera_base_position_;
        [SerializeField, HideInInspector] private Vector2 base_position_;

        /// <summary>
        /// The limits start at the full float range, so by default they clamp nothing.
        /// </summary>
        [SerializeField] private float min_x_offset_ = float.MinValue;
        [SerializeField] private float max_x_offset_ = float.MaxValue;
        [SerializeField] private float min_y_offset_ = float.MinValue;
        [SerializeField] private float max_y_offset_ = float.MaxValue;

        private Transform transform_;

        public float pXSlowingFactor { set { x_slowing_factor_ = value; } get { return x_slowing_factor_; } }

        public float pYSlowingFactor { set { y_slowing_factor_ = value; } get { return y_slowing_factor_; } }

        private Vector2 CalculateVisualPosition() {
            if(Camera.main != null) {
                Vector2 camera_position_diff;

                if (static_parent_ != null) {
                    // Measured from the static parent, the offset stays the same while camera and
                    // parent move together; only relative motion creates parallax.
                    camera_position_diff = CameraManagerComponent.sSingleton.GetCurrentRealPosition() -
                        (Vector2)static_parent_.transform.position - camera_base_position_;
                }
                else {
                    camera_position_diff = CameraManagerComponent.sSingleton.GetCurrentRealPosition() - camera_base_position_;
                }

                Vector2 result;
                // With factor 0.5 and the camera 4 units right of its stored position, the sprite
                // shifts 2 from its base, then gets clamped to the min and max offsets.
                var x_value = x_slowing_factor_ * camera_position_diff.x;
                x_value = Mathf.Clamp(x_value, min_x_offset_, max_x_offset_);
                if (x_parallax_) {
                    result.x = base_position_.x + x_value;
                }
                else {
                    // An axis without parallax keeps its current local coordinate, so other code
                    // can still move it.
                    result.x = transform.localPosition.x;
                }

                var y_value = y_slowing_factor_ * camera_position_diff.y;
                y_value = Mathf.Clamp(y_value, min_y_offset_, max_y_offset_);
                if (y_parallax_) {
                    result.y = base_position_.y + y_value;
                }
                else {
                    result.y = transform.localPosition.y;
                }
                return result;
            }
            else {
                // Without a main camera the sprite stays where it is.
                return transform.localPosition;
            }
        }

        private void UpdatePosition() {
            if (is_editing_) {
                if(static_parent_ != null) {
                    camera_base_position_ = CameraManagerComponent.sSingleton.GetCurrentRealPosition() - (Vector2)static_parent_.transform.position;
                }
                else {
                    camera_base_position_ = CameraManagerComponent.sSingleton.GetCurrentRealPosition();
                }
                base_position_ = transform.localPosition;
            }
            else {
                // Only x and y are replaced; local z is kept so the draw depth does not change.
                transform_.localPosition = (Vector3)CalculateVisualPosition() + Vector3.forward * transform_.localPosition.z;
            }
        }

        private void Awake() {
            transform_ = transform;
        }

        private void FixedUpdate() {
            if (Application.isPlaying) {
                UpdatePosition();
            }
        }

        private void Update() {
            if (!Application.isPlaying) {
                UpdatePosition();
            }
        }
    }
}
