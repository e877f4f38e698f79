/*
 * Computes a sprite sorting order from the vertical position of a base point, so objects lower on
 * screen get higher orders and draw on top. The base point is a pivot transform, or else this
 * object, plus an offset. A calculator with a master copies the master's floor and mode before
 * every calculation. Setters clear pIsValid to flag that the order needs recomputing; this class
 * never reads the flag itself.
 */
using UnityEngine;

namespace Priterix.RenderOrder {
    public class YBasedRenderOrderCalculator : MonoBehaviour, ISpriteRendererOrderCalculator {
        private Transform transform_;
        [SerializeField]
        private Transform pivot_base_transform_;
        [SerializeField]
        private Vector2 base_position_offset_;
        [SerializeField]
        private YBasedRenderOrderCalculator master_;
        [SerializeField]
        private float floor_number_;
        [SerializeField]
        private YBasedRenderOrderModeEnum mode_;

        #region Properties
        public Transform pPivotBaseTransform {
            get { return pivot_base_transform_; }
            set {
                pivot_base_transform_ = value;
                pIsValid = false;
            }
        }
        public Vector2 pBasePositionOffset {
            get { return base_position_offset_; }
            set {
                base_position_offset_ = value;
                pIsValid = false;
            }
        }
        public float pFloorNumber {
            get { return floor_number_; }
            set {
                floor_number_ = value;
                pIsValid = false;
            }
        }
        public YBasedRenderOrderModeEnum pMode {
            get { return mode_; }
            set {
                mode_ = value;
                pIsValid = false;
            }
        }
        public bool pIsValid { get; set; }
        #endregion

        /// <summary>
        /// Sets the default for newly created instances; Unity replaces it with serialized values
        /// on load.
        /// </summary>
        public YBasedRenderOrderCalculator() {
            mode_ = YBasedRenderOrderModeEnum.Home;
        }

        private void OnDrawGizmos() {
            Vector3 pos = GetBasePosition();
            // A red cube is drawn only when the pivot or offset moves the base point off this
            // object's position.
            if (pos != transform.position) {
                Color last_color = Gizmos.color;
                Gizmos.color = Color.red;
                Gizmos.DrawCube(pos, Vector3.one * 0.1f);
                Gizmos.color = last_color;
            }
        }

        private void UpdateDataFromMaster() {
            // The values are copied straight into the fields, bypassing the setters, so pIsValid
            // is left as it was.
            floor_number_ = master_.floor_number_;
            mode_ = master_.mode_;
        }

        public Vector3 GetBasePosition() {
            if(transform_ == null) {
                transform_ = gameObject.transform;                
            }
            Transform pivot = pivot_base_transform_ != null ? pivot_base_transform_ :
                              Application.isPlaying ? transform_ : gameObject.transform;
            return pivot.position + (Vector3) base_position_offset_;
        }

        public int Calculate() {
            // Only the objects with a master follow the master render order calculator's settings.
            if(master_ != null) {
                UpdateDataFromMaster();
            }
            const int order_unit = 100;
            Vector3 pivot_pos = GetBasePosition();
            if(mode_ == YBasedRenderOrderModeEnum.Home) {
                // Each unit of y is worth 100 orders and each floor 700, so y 2.5 on floor 1 gives
                // -250 + 700 = 450. The cast truncates toward zero.
                return (int) ( -(pivot_pos.y) * order_unit + (floor_number_ * 700f));
            } else {
                // Other modes defer to the default 3D object ordering for the same pivot.
                return RenderOrderEnum.DEFAULT_Object3D.GetRenderOrderBasedOnY(gameObject, pivot_pos);
            }
        }

    }
}
