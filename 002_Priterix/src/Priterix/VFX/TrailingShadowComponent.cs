/*
 * Draws a fading after-image that trails a body sprite. Each flicker cycle copies the body's
 * position, sprite and rotation, picks a random displacement inside a cone opposite the facing
 * direction, and slides toward it while alpha follows alpha_curve_. A separate jazz timer picks
 * sideways offsets perpendicular to that displacement and scales them by how far the flicker has
 * travelled. A cycle ends when the curve, shifted by delay_, drops to zero, and the shadow then
 * either restarts or deactivates.
 */
using UnityEngine;
using Valrarel;
using Valrarel.Utilities;

namespace Priterix.VFX
{
    public class TrailingShadowComponent : MonoBehaviour
    {
        [SerializeField]
        private TimeType time_type_;

        /// <summary>
        /// Set from outside; the shadow finishes the current cycle and then deactivates instead of
        /// starting a new one.
        /// </summary>
        public bool disable_at_next_interval_;

        [SerializeField]
        private RangeValue flicker_distribution_;

        [SerializeField]
        private RangeValue flicker_amount_;

        [SerializeField]
        private float cone_angular_width_;

        [SerializeField]
        private float delay_;

        [SerializeField]
        private float jazz_angular_width_;

        [SerializeField]
        private RangeValue jazz_interval_;

        [SerializeField]
        private SpriteRenderer body_;

        [SerializeField]
        private SpriteRenderer effect_;

        [SerializeField]
        private FaceDirectionComponent facing_compontn_;

        [SerializeField]
        private AnimationCurve alpha_curve_;

        /// <summary>
        /// Records the last shimmer
        /// </summary>
        private Vector2 flicker_start_pos_ = Vector2.zero;

        private Vector2 flicker_target_displacement_ = Vector2.zero;

        private float last_flicker_time_;

        private Vector2 last_jazz_target_ = Vector2.zero;

        /// <summary>
        /// The current target of the shimmer
        /// </summary>
        private Vector2 current_jazz_target_ = Vector2.zero;

        private float last_jazz_time_;

        private float current_jazz_duration_;

        /// <summary>
        /// Once per update, check if the shimmer is still ongoing
        /// </summary>
        private void Update()
        {
            // Evaluating at elapsed time minus delay_ keeps the cycle alive for delay_ longer than
            // the alpha curve alone would.
            if (alpha_curve_.Evaluate((Time.GetTimeData(time_type_).pTime - last_flicker_time_) - delay_) <= 0.0f)
            {
                if (disable_at_next_interval_)
                {
                    gameObject.SetActive(false);
                }
                else
                {
                    ObtainNewTarget();
                }
            }

            // current_jazz_duration_ starts at 0, so the first frame with positive time picks a
            // jazz target at once.
            if (Time.GetTimeData(time_type_).pTime > (last_jazz_time_ + current_jazz_duration_))
            {
                ObtainNewJazzTarget();
            }

            AttainNewPosition();
        }

        /// <summary>
        /// Captured once in Awake so that each frame's alpha scales the original value instead of
        /// compounding.
        /// </summary>
        float initial_alpha_ = 0.0f;

        void Awake()
        {
            initial_alpha_ = effect_.color.a;
        }

        /// <summary>
        /// Switch the position of the shimmer
        /// </summary>
        private void AttainNewPosition()
        {
            // Vector2.Lerp clamps t to [0,1], so the displacement reaches its target after one
            // unit of the chosen time and then holds.
            Vector2 flicker_pos = Vector2.Lerp(Vector2.zero, flicker_target_displacement_, Time.GetTimeData(time_type_).pTime - last_flicker_time_);
            // The jazz offset is multiplied by the distance travelled so far, so it is zero at the
            // start of each flicker and grows with it.
            transform.position = (flicker_start_pos_ + flicker_pos) + Vector2.Lerp(last_jazz_target_, current_jazz_target_, (Time.GetTimeData(time_type_).pTime - last_jazz_time_) / current_jazz_duration_) * flicker_pos.magnitude;

            effect_.color = new Color(effect_.color.r, effect_.color.g, effect_.color.b, alpha_curve_.Evaluate((Time.GetTimeData(time_type_).pTime - last_flicker_time_)) * initial_alpha_);
        }

        /// <summary>
        /// Obtain a new position for the shimmer
        /// </summary>
        private void ObtainNewTarget()
        {
            float magnitude = flicker_amount_.GetRandomFloat();
            flicker_start_pos_ = body_.transform.position;
            // Passing the negated facing vector makes the cone point behind the body.
            flicker_target_displacement_ = RandomUtility.GetRandomPositionInCircleSlice(magnitude, flicker_distribution_, -1.0f * facing_compontn_.pDirectionVector, cone_angular_width_);
            last_flicker_time_ = Time.GetTimeData(time_type_).pTime;

            effect_.sprite = body_.sprite;
            effect_.transform.rotation = body_.transform.rotation;
        }

        /// <summary>
        /// Obtain a new direction the jazz points at
        /// </summary>
        private void ObtainNewJazzTarget()
        {
            last_jazz_target_ = current_jazz_target_;

            current_jazz_duration_ = jazz_interval_.GetRandomFloat();
            last_jazz_time_ = Time.GetTimeData(time_type_).pTime;

            // The target is the displacement rotated 90° about z, normalized, then scaled by the
            // sine of a random angle in radians. For example, a width of 1 gives angles in [-0.5,
            // 0.5] and a factor of about ±0.48. A zero displacement normalizes to zero.
            current_jazz_target_ = ((Quaternion.AngleAxis(90.0f, Vector3.forward) * flicker_target_displacement_).normalized * Mathf.Sin(Random.Range(-0.5f * jazz_angular_width_, 0.5f * jazz_angular_width_)));
        }
    }
}
