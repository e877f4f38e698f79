/*
 * Clamps the object's local x and y each frame to ranges set in the inspector, applying each axis
 * only when its flag is set.
 */
using UnityEngine;

namespace Priterix.CameraManager
{
    public class CameraPositionLimiterComponent : MonoBehaviour
    {
        [SerializeField]
        private bool apply_x_min_max_ = false;

        [SerializeField]
        private float min_local_x_ = 0;

        [SerializeField]
        private float max_local_x_ = 0;

        [SerializeField]
        private bool apply_y_min_max_ = false;

        [SerializeField]
        private float min_local_y_ = 0;

        [SerializeField]
        private float max_local_y_ = 0;

        private Transform transform_ = null;

        private void Awake()
        {
            transform_ = transform;
        }

        private void Update()
        {
            var position = transform.localPosition;

            // Max is applied before min, so if min exceeds max the result is min. With a range of
            // 0–10, an x of 12 becomes 10 and -3 becomes 0.
            if (apply_x_min_max_)
            {
                position.x = Mathf.Min(position.x, max_local_x_);
                position.x = Mathf.Max(position.x, min_local_x_);
            }

            if (apply_y_min_max_)
            {
                position.y = Mathf.Min(position.y, max_local_y_);
                position.y = Mathf.Max(position.y, min_local_y_);
            }

            transform_.localPosition = position;
        }
    }
}
