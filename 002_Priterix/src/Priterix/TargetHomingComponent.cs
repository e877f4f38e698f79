/*
 * Turns this object a little each frame toward the target set by Initialize; without a target it
 * does nothing.
 */
using UnityEngine;
using Priterix;

namespace Priterix
{
    public class TargetHomingComponent : MonoBehaviour
    {
        [SerializeField]
        private TimeType time_type_;

        private Transform transform_;

        private Transform target_;

        [SerializeField]
        private float homing_speed_ = 1.0f;

        public void Initialize(Transform input_target, float input_homing_speed)
        {
            target_ = input_target;
            homing_speed_ = input_homing_speed;
        }

        private void Awake()
        {
            transform_ = transform;
        }

        void Update()
        {
            if (target_ != null)
            {
                // FromToRotation maps the current forward onto the direction to the target.
                // Applied on top of the current rotation, it gives a facing that looks at the
                // target.
                Quaternion rotation = Quaternion.FromToRotation(transform_.forward, target_.position - transform_.position) * transform_.rotation;

                // Lerp clamps t to the 0..1 range. Speed 2 at 0.016 s covers about 3% of the
                // remaining turn per frame, and a t of 1 or more snaps straight to the target.
                transform_.rotation = Quaternion.Lerp(transform_.rotation, rotation, homing_speed_ * Time.GetTimeData(time_type_).pDeltaTime);
            }
        }
    }
}
