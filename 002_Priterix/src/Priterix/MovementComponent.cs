/*
 * Collects speed requests during a frame and turns them into Rigidbody2D velocity once per Update,
 * so callers must add speed every frame to keep moving. AddSpeed sums requests and SetSpeed
 * replaces the sum, both scaled by the time scale of time_type_ unless already applied. Update
 * multiplies by speedModifier, zeroes the move if an optional circle cast finds an obstacle ahead,
 * and clears the accumulator. A frame with no request after one with requests sets velocity to
 * zero once; otherwise velocity is left to physics.
 */
using Valrarel;
using UnityEngine;

namespace Priterix
{
    [RequireComponent(typeof(Rigidbody2D))]
    [RequireComponent(typeof(CircleCollider2D))]
    public class MovementComponent : MonoBehaviour
    {
        [SerializeField]
        TimeType time_type_ = TimeType.Game;

        /// <summary>
        /// Together these detect the frame when requests stop, so the body is stopped once rather
        /// than every idle frame.
        /// </summary>
        bool is_any_movement_added_previous_frame_;
        bool is_any_movement_added_current_frame_;

        Vector2 current_speed_;

        Rigidbody2D rigidbody_2d_;

        [SerializeField]
        public bool circle_cast_check_;

        [SerializeField]
        float cast_collider_radius_ratio_ = 0.5f;


        [SerializeField]
        LayerMask casting_check_layers_;

        public float speedModifier = 1f;

        float collider_radius_;
        RaycastHit2D[] cast_results_;

        public void AddSpeed(Vector2 speed, bool timescale_applied = false)
        {
            AddSpeed(speed.x, speed.y, timescale_applied);
        }

        /// <summary>
        /// e.g. AddSpeed(2, 0) with a time scale of 0.5 adds 1 to x; pass timescale_applied true
        /// when the caller already scaled.
        /// </summary>
        public void AddSpeed(float x, float y, bool timescale_applied = false)
        {
            is_any_movement_added_current_frame_ = true;

            if (timescale_applied)
            {
                current_speed_.x += x;
                current_speed_.y += y;
            }
            else
            {
                current_speed_.x += x * Time.GetTimeData(time_type_).pTimeScale;
                current_speed_.y += y * Time.GetTimeData(time_type_).pTimeScale;
            }
        }

        public Vector2 GetSpeed()
        {
            return current_speed_;
        }

        /// <summary>
        /// Discards what was added earlier in the frame; later AddSpeed calls in the same frame
        /// still add on top.
        /// </summary>
        public void SetSpeed(Vector2 newSpeed, bool timescale_applied = false)
        {
            current_speed_ = newSpeed;

            if (!timescale_applied)
            {
                current_speed_ *= Time.GetTimeData(time_type_).pTimeScale;
            }

            is_any_movement_added_current_frame_ = true;
        }

        void Awake()
        {
            is_any_movement_added_previous_frame_ = false;
            is_any_movement_added_current_frame_ = false;

            current_speed_ = Vector2.zero;

            rigidbody_2d_ = GetComponent<Rigidbody2D>();
            // Cast radius is fixed here from the collider radius times the ratio; later collider
            // changes are not picked up.
            collider_radius_ = GetComponent<CircleCollider2D>().radius * cast_collider_radius_ratio_;

            // One slot suffices because Update only checks whether anything was hit.
            cast_results_ = new RaycastHit2D[1];
        }

        void Update()
        {
            if (is_any_movement_added_current_frame_)
            {
                Vector2 temp = speedModifier * current_speed_;
                if (circle_cast_check_)
                {
                    Vector2 movementVector = temp;
                    // The cast starts one cast radius ahead of the center along the move and
                    // reaches this frame's travel, e.g. speed 4 at delta 0.02 looks 0.08 ahead.
                    Vector2 characterPosition = (Vector2)transform.position + movementVector.normalized * collider_radius_;
                    int count = Physics2D.CircleCastNonAlloc(
                        characterPosition,
                        collider_radius_,
                        movementVector,
                        cast_results_,
                        movementVector.magnitude * Time.GetTimeData(time_type_).pDeltaTime,
                        casting_check_layers_
                    );

                    // Any hit cancels the whole move, with no sliding along the obstacle.
                    if (count > 0)
                    {
                        temp.Set(0f, 0f);
                    }
                }
                rigidbody_2d_.velocity =  temp;
            }
            else if (is_any_movement_added_previous_frame_)
            {
                current_speed_.Set(0f, 0f);
                rigidbody_2d_.velocity = current_speed_;
            }

            is_any_movement_added_previous_frame_ = is_any_movement_added_current_frame_;
            is_any_movement_added_current_frame_ = false;

            // Cleared every frame, so GetSpeed reads zero after Update until new requests arrive.
            current_speed_.Set(0f, 0f);
        }

        void OnDrawGizmosSelected()
        {
            if (Application.isPlaying)
            {
                Gizmos.color = Color.yellow;
                Gizmos.DrawLine(transform.position, (Vector2)transform.position + rigidbody_2d_.velocity);
            }
        }
    }
}
