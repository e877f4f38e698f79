/*
 * Drives a pooled bird that idles, hops to random nearby spots and flies off when disturbed, with
 * a shadow tracking its ground position. Acquisition resets it into a timed stand. When the stand
 * time runs out, ChooseAction picks a hop target, pulled back from any wall the raycast finds, and
 * AnimationMoveEnd sends it back to standing. LateUpdate moves the rigid body each frame along an
 * arc from start_point_ to the current target, using move_x_ and move_y_. A trigger event switches
 * it to flying, and AniamtionFlyEnd returns the object to the pool; in edit mode LateUpdate
 * instead previews the arc between point_1_ and point_2_.
 */
using UnityEngine;
using Valrarel.Pool;
using Valrarel.Handle;
using Valrarel.Utilities;

[ExecuteInEditMode]
public class BirdComponent : MonoBehaviour
{
    #region Editor data
    [SerializeField] private Animator animator_ = null;
    [SerializeField] private Priterix.FaceDirectionComponent face_direction_component_ = null;
    [SerializeField] private Collider2D collider_ = null;
    [SerializeField] private Rigidbody2D rigid_body_ = null;
    [SerializeField] private Valrarel.RangeValue stand_time_ = null;
    /// <summary>
    /// Progress values fed into InterpolatePosition together with move_heigh_; nothing in this
    /// class advances them, it only sets them back to zero before and after a hop.
    /// </summary>
    [SerializeField] private float move_x_ = 0;
    [SerializeField] private float move_y_ = 0;
    [SerializeField] private float move_heigh_ = 0;
    [SerializeField] private Valrarel.RangeValue move_radius_ = null;
    [SerializeField] private LayerMask raycast_mask_ = 0;
    /// <summary>
    /// Used by GetClosestValidPointToWall: a hop blocked by a wall stops this fraction of the way
    /// back from the hit point, unless that distance is shorter than absolute_dist_to_wall_.
    /// </summary>
    [SerializeField] private float relative_dist_to_wall_ = 0.15f;
    [SerializeField] private float absolute_dist_to_wall_ = 0.5f;
    [SerializeField] private Transform shadow_ = null;
    [SerializeField] private Transform point_1_ = null;
    [SerializeField] private Transform point_2_ = null;
    #endregion

    #region Data
    private Transform interupter_ = null;
    private bool is_stand_ = false;
    private float stand_start_time_ = 0;
    private Vector2 random_point_ = Vector2.zero;
    private Vector2 run_point_ = Vector2.zero;
    private Vector2 start_point_ = Vector2.zero;
    /// <summary>
    /// Selects the next ChooseAction branch: 0 means stand and anything else means hop; the stand
    /// branch sets it to 1 so every stand is followed by a hop.
    /// </summary>
    private float action_ = 0;
    private float stand_duration_ = 0;
    private bool point_choosen_ = false;
    private bool is_moving_ = false;
    private bool is_flying_ = false;
    #endregion Data

    #region EventHandlers
    /// <summary>
    /// Forcing action_ to 0 makes a freshly acquired bird start by standing; the collider and
    /// shadow are restored because a flight leaves the collider as a trigger and an ObstacleLow
    /// contact hides the shadow.
    /// </summary>
    private void OnAquired_EventHandler(System.Object sender, System.Object parameter)
    {
        action_ = 0.0f;
        ChooseAction();

        collider_.isTrigger = false;
        shadow_.gameObject.SetActive(true);
    }
    #endregion EventHandlers

    #region Unity Functions
    private void LateUpdate()
    {
        Vector2 modified_movement = Vector2.zero;
        float addition_height = 0;

        #region Play
        if (Application.isPlaying)
        {
            #region Stand_Action
            // The three states are checked in order, so at most one drives the bird in a frame;
            // when none is set the bird is left where it is.
            if (is_stand_)
            {
                shadow_.position = transform.position;
                // The flag is cleared before ChooseAction so the hop branch can set is_moving_
                // without the stand branch still running.
                if (Time.pLevel.pTime - stand_start_time_ >= stand_duration_)
                {
                    is_stand_ = false;
                    ChooseAction();
                }
            }
            #endregion
            #region Move_Action
            else if (is_moving_)
            {
                // modified_movement comes back as the ground point under the arc and receives the
                // shadow, while the rigid body takes the raised position.
                rigid_body_.position = Valrarel.Utilities.BehaviourUtility.InterpolatePosition(start_point_, random_point_, move_heigh_, move_x_, move_y_, out modified_movement, out addition_height);

                shadow_.position = modified_movement;
            }
            #endregion
            #region Flying_Action
            else if (is_flying_)
            {
                rigid_body_.position = Valrarel.Utilities.BehaviourUtility.InterpolatePosition(start_point_, run_point_, move_heigh_, move_x_, move_y_, out modified_movement, out addition_height);

                shadow_.position = modified_movement;
            }
            #endregion
        }
        #endregion Play
        #region Editor
        else if (Application.isEditor)
        {
            // Without both preview points modified_movement stays at Vector2.zero, so the shadow
            // is moved to the origin.
            if (point_1_ != null && point_2_ != null)
            {
                transform.position = Valrarel.Utilities.BehaviourUtility.InterpolatePosition(point_1_.position, point_2_.position, move_heigh_, move_x_, move_y_, out modified_movement, out addition_height);
            }

            shadow_.position = modified_movement;
        }
        #endregion
    }

    /// <summary>
    /// Expects parameter to be a Collider2D; its transform becomes interupter_, the point Flying
    /// measures from. Making the collider a trigger and clearing the stand and move flags lets the
    /// flying branch take over LateUpdate.
    /// </summary>
    private void OnTriggerEnter_EventHandler(System.Object sender, System.Object parameter)
    {
        collider_.isTrigger = true;
        interupter_ = (parameter as Collider2D).gameObject.transform;
        is_stand_ = false;
        is_moving_ = false;

        Flying();
    }

    private void OnTriggerEnter2D(Collider2D collider_2d)
    {
        if (collider_2d.gameObject.layer == LayerMask.NameToLayer("ObstacleLow"))
        {
            shadow_.gameObject.SetActive(false);
        }
    }
    #endregion Unity functions
    #region function
    /// <summary>
    /// The hop branch draws an offset from move_radius_ and raycasts from the current position
    /// along it, for its full length, against raycast_mask_. It then either keeps the whole offset
    /// or stops short of the first hit.
    /// </summary>
    private void ChooseAction()
    {
        #region Stand
        if (action_ == 0.0f)
        {
            animator_.Play("Bird - Idle");
            stand_start_time_ = Time.pLevel.pTime;
            action_ = 1.0f;
            stand_duration_ = stand_time_.GetRandomFloat();
            is_stand_ = true;
        }
        #endregion
        #region Move
        else
        {
            var random_value = move_radius_.GetRandomFloat();
            var randon_point = Valrarel.Utilities.RandomUtility.GetRandomPositionInCircle(random_value, new Valrarel.RangeValue(1f, move_radius_.pUpperBound));
            start_point_ = transform.position;
            var trusted_point_ = randon_point + start_point_;
            var ray = Physics2D.Raycast(start_point_, (trusted_point_ - start_point_).normalized, randon_point.magnitude, raycast_mask_);

            if (ray)
            {
                random_point_ = GetClosestValidPointToWall(ray, start_point_, randon_point);
            }
            else
            {
                random_point_ = start_point_ + randon_point;
            }

            // start_point_ equals the current position here, so the bird faces along the hop
            // offset.
            face_direction_component_.SetDirection(random_point_ - (Vector2)transform.position);
            is_moving_ = true;
            animator_.Play("Bird - Move", 0, 0f);
            // Resetting action_ to 0 means the ChooseAction call after the hop ends picks standing
            // again.
            action_ = 0.0f;
            move_x_ = 0;
            move_y_ = 0;
            Vector2 unused_out = Vector2.zero;
            float unused = 0;
            // Placing the body and shadow at the arc start right away uses the freshly zeroed
            // progress values, before LateUpdate takes over.
            rigid_body_.position = Valrarel.Utilities.BehaviourUtility.InterpolatePosition(start_point_, random_point_, move_heigh_, move_x_, move_y_, out unused_out, out unused);

            shadow_.position = unused_out;
        }
        #endregion
    }

    /// <summary>
    /// run_point_ is the bird position plus a point from GetRandomPositionInCircleSlice, given a
    /// 180 slice, a 0.966 to 1 range, the negated bird-minus-intruder vector and -90. The bird
    /// faces along that same offset.
    /// </summary>
    private void Flying()
    {
        var direction_ = transform.position - interupter_.position;
        var direct_ = Valrarel.Utilities.RandomUtility.GetRandomPositionInCircleSlice(180, new Valrarel.RangeValue(0.966f, 1), -direction_, -90);
        run_point_ = (Vector2)transform.position + direct_;
        start_point_ = transform.position;
        is_flying_ = true;
        face_direction_component_.SetDirection(direct_);

        animator_.Play("Bird - Flying");
    }

    /// <summary>
    /// Clears the flying flag before the object goes back to the pool, so LateUpdate stops steering
    /// it.
    /// </summary>
    private void AniamtionFlyEnd()
    {
        is_flying_ = false;
        ObjectPool.sSingleton.ReleaseInstance(this.gameObject, false);
    }

    /// <summary>
    /// Ends a hop: progress and flags are reset and action_ is set to 0, so ChooseAction starts a
    /// new stand.
    /// </summary>
    private void AnimationMoveEnd()
    {
        move_x_ = 0;
        move_y_ = 0;
        is_moving_ = false;
        action_ = 0.0f;
        ChooseAction();
    }
    /// <summary>
    /// Example with relative 0.15 and absolute 0.5: a hit 5 away gives 0.75, which is at least 0.5,
    /// so the target lies 0.75 back from the hit, 4.25 from the start. A hit 2 away gives 0.3, so
    /// the target lies 0.5 back, 1.5 from the start. A hit 0.4 away puts the backed-off point
    /// behind the start, the dot product is negative, and the bird stays put.
    /// </summary>
    Vector2 GetClosestValidPointToWall(RaycastHit2D ray, Vector2 start_pos, Vector2 dist)
    {
        Vector2 collision_point = ray.point;

        if((collision_point - start_pos).magnitude * relative_dist_to_wall_ >= absolute_dist_to_wall_)
        {
            return Vector2.Lerp(collision_point, start_pos, relative_dist_to_wall_);
        }
        else
        {
            Vector2 temp_point = collision_point - dist.normalized * absolute_dist_to_wall_;
            
            return  Vector2.Dot(temp_point - start_pos, dist) > 0 ? temp_point : start_pos;
        }
    }
    #endregion function   
}
