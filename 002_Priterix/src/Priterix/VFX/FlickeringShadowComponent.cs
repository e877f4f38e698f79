/*
 * Makes a shadow drift between random nearby points and copies the body's current sprite onto the
 * effect renderer. Update starts a new segment each time the chosen clock passes the end of the
 * current interval. Each frame it then lerps the local position from the segment's start toward
 * its target.
 */
using Valrarel;
using UnityEngine;

namespace Priterix.VFX
{
    public class FlickeringShadowComponent : MonoBehaviour
    {
        #region Private Fields
        [SerializeField]
        private TimeType time_type_;

        public RangeValue flicker_distribution_;
        public RangeValue flicker_amount_;
        public RangeValue flicker_interval_;

        [SerializeField]
        private SpriteRenderer body_;

        [SerializeField]
        private SpriteRenderer effect_;

        private float last_flicker_;
        /// <summary>
        /// Starts at 1 with last_flicker_ at 0, so the first target is picked once the clock passes
        /// 1; until then the shadow stays at the origin.
        /// </summary>
        private float current_flicker_duration_ = 1f;

        private Vector2 flicker_start_pos_ = Vector2.zero;
        private Vector2 flicker_target_position_ = Vector2.zero;
        #endregion

        #region Methods
        private void Update()
        {
            if (Time.GetTimeData(time_type_).pTime > last_flicker_ + current_flicker_duration_)
            {
                ObtainNewTarget();
            }

            AttainNewPosition();
            // Copied every frame so the effect tracks the body's sprite changes.
            effect_.sprite = body_.sprite;
        }

        private void AttainNewPosition()
        {
            // Elapsed share of the segment: last flicker at 10, duration 0.5 and time 10.25 give
            // 0.5, halfway; Vector2.Lerp clamps values outside 0 to 1.
            float percent = (Time.GetTimeData(time_type_).pTime - last_flicker_) / current_flicker_duration_;
            transform.localPosition = Vector2.Lerp(flicker_start_pos_, flicker_target_position_, percent);
        }

        private void ObtainNewTarget()
        {
            // Each segment begins at the previous target, so the motion has no jumps between
            // segments.
            flicker_start_pos_ = flicker_target_position_;
            float amount = flicker_amount_.GetRandomFloat();
            flicker_target_position_ = Valrarel.Utilities.RandomUtility.GetRandomPositionInCircle(amount, flicker_distribution_);
            current_flicker_duration_ = flicker_interval_.GetRandomFloat();
            last_flicker_ = Time.GetTimeData(time_type_).pTime;
        }
        #endregion
    }
}
