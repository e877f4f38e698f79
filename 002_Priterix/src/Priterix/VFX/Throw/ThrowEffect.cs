/*
 * Moves a thrown object from a start point to an end point along an arc, driven by an Animator
 * state picked at random. Initialize places point_1_ at the start and raycasts toward the end so
 * the landing point stops short of walls. It then reparents the target under target_parent_ and
 * resets progress. Update positions target_parent_ every frame from x_ and y_, which nothing in
 * this class advances after the reset. Every IThrowable on the target is told of the start, each
 * frame, notifications and the end, and Abort or AnimationEnd undoes the parenting, fires the end
 * callback and returns this object to the pool.
 */
using System.Collections.Generic;

using UnityEngine;

using Valrarel;
using Valrarel.Pool;
using Valrarel.Handle;
using Valrarel.Utilities;

namespace Priterix.VFX.Throw
{
    [ExecuteInEditMode]
    public class ThrowEffect : MonoBehaviour
    {
        [SerializeField]
        private Transform point_1_;

        [SerializeField]
        private Transform point_2_;

        /// <summary>
        /// x_ is the progress between point_1_ and point_2_ that the interpolation helpers use and
        /// pT exposes; y_ is the height parameter. Both are zeroed on every start and again on the
        /// first frame.
        /// </summary>
        [SerializeField]
        private float x_;

        [SerializeField]
        private float y_;

        [SerializeField]
        private bool is_target_rotation_enabled_ = false;

        [SerializeField]
        private float target_rotation_;

        /// <summary>
        /// This value is written to target_parent_.localScale every frame, and each start resets it
        /// to one.
        /// </summary>
        [SerializeField]
        private Vector3 target_parent_scale_ = Vector3.one;

        [SerializeField]
        private float height_;

        [SerializeField]
        private Transform target_;

        [SerializeField]
        private bool is_edit_mode_ = false;

        [SerializeField]
        private Animator animator_;

        [SerializeField]
        private AnimatorTimeApplierComponent animator_time_applier_;

        [SerializeField]
        private Transform target_parent_;

        /// <summary>
        /// Both wall margins are used by GetClosestValidPointToWall: the first is a fraction of the
        /// start-to-wall distance, the second a minimum gap in world units.
        /// </summary>
        [SerializeField]
        private float relative_dist_to_wall_ = 0.15f;

        [SerializeField]
        private float absolute_dist_to_wall_ = 0.5f;

        /// <summary>
        /// Each pair is an Animator state name and a base throw length. Initialize picks one
        /// uniformly, so the list must not be empty: Random.Range(0, 0) returns 0, and indexing an
        /// empty list throws.
        /// </summary>
        [PairPropertyDrawer(1, 0.6f)]
        [SerializeField]
        private List<ThrowStateLengthPair> states_;

        [SerializeField]
        private LayerMask raycast_mask_;

        private IThrowable[] throwable_components_;

        /// <summary>
        /// May stay null; Abort only invokes it when set.
        /// </summary>
        private ThrowEffectDelegate end_callback_ = null;

        /// <summary>
        /// Makes the first Update after initialization zero x_ and y_ again before positioning.
        /// </summary>
        private bool is_first_frame_;
        private float start_rotation_ = 0.0f;

        public Transform pEndPoint
        {
            get { return point_2_; }
        }

        public float pT
        {
            get
            {
                return x_;
            }
        }

        public List<ThrowStateLengthPair> pStates
        {
            get { return states_; }
            set { states_ = value; }
        }

        public Vector2 pNormalizedDirection { get; private set; }

        /// <summary>
        /// Takes an instance from the handle, runs the full Initialize on its transform and returns
        /// that transform so the caller can track the thrown object.
        /// </summary>
        public Transform Initialize(PrefabHandle target_prefab, Vector2 start_point, Vector2 normalized_direction, float length_multiplier, float height_multiplier, ThrowEffectDelegate end_callback)
        {
            GameObject instance = target_prefab.AcquireInstance(false);
            Initialize(instance.transform, start_point, normalized_direction, length_multiplier, height_multiplier, end_callback);
            return instance.transform;
        }

        /// <summary>
        /// Editor form of Initialize: the direction comes from the points' current positions, with
        /// no raycast, state choice, animator start or end callback. Parenting and the
        /// ThrowStarting/ThrowStarted order are the same.
        /// </summary>
        public void InitializeInEditor(Transform target, float height_multiplier)
        {
            pNormalizedDirection = (Vector2)(point_2_.position - point_1_.position).normalized;

            height_ = height_multiplier;

            target_ = target;
            throwable_components_ = target_.GetComponents<IThrowable>();

            for (int i = 0; i < throwable_components_.Length; ++i)
            {
                throwable_components_[i].ThrowStarting(this);
            }

            target_.SetParent(target_parent_);

            start_rotation_ = target_.eulerAngles.z;
            UpdateTargetRotation();

            target_parent_scale_ = Vector3.one;
            UpdateTargetParentScale();

            target_.localPosition = Vector3.zero;

            x_ = 0.0f;
            y_ = 0.0f;

            UpdateTargetParentPosition();

            for (int i = 0; i < throwable_components_.Length; ++i)
            {
                throwable_components_[i].ThrowStarted(this);
            }

            is_first_frame_ = true;
        }

        public void Initialize(Transform target, Vector2 start_point, Vector2 normalized_direction, float length_multiplier, float height_multiplier, ThrowEffectDelegate end_callback)
        {
            end_callback_ = end_callback;

            pNormalizedDirection = normalized_direction;

            // The chosen pair gives both the Animator state to play and the base length of this
            // throw.
            ThrowStateLengthPair state_length_pair = states_[Random.Range(0, states_.Count)];

            point_1_.position = start_point;

            // Full throw vector. For example, a base length of 4 and a multiplier of 1.5 along
            // (1,0) gives (6,0).
            Vector2 dist = normalized_direction * state_length_pair.pPair2 * length_multiplier;

            // The ray only reaches as far as the throw itself, so only walls before the planned
            // end point shorten it.
            RaycastHit2D ray = Physics2D.Raycast(start_point, normalized_direction, dist.magnitude, raycast_mask_);
            if (ray)
            {
                point_2_.position = GetClosestValidPointToWall(ray, start_point, dist);
            }
            else
            {
                point_2_.position = start_point + dist;
            }

            height_ = height_multiplier;

            target_ = target;
            throwable_components_ = target_.GetComponents<IThrowable>();

            // ThrowStarting runs before the target is reparented or moved.
            for (int i = 0; i < throwable_components_.Length; ++i)
            {
                throwable_components_[i].ThrowStarting(this);
            }

            // SetParent keeps the world position, and zeroing localPosition afterwards snaps the
            // target onto the parent's origin, so moving target_parent_ alone moves the target.
            target_.SetParent(target_parent_);

            // Read after reparenting, this is the target's world z-angle; UpdateTargetRotation
            // adds target_rotation_ to it only when rotation is enabled.
            start_rotation_ = target_.eulerAngles.z;
            UpdateTargetRotation();

            target_parent_scale_ = Vector3.one;
            UpdateTargetParentScale();

            target_.localPosition = Vector3.zero;

            x_ = 0.0f;
            y_ = 0.0f;

            UpdateTargetParentPosition();

            // ThrowStarted runs once the target already sits at the start of the arc.
            for (int i = 0; i < throwable_components_.Length; ++i)
            {
                throwable_components_[i].ThrowStarted(this);
            }

            // Rebind resets the Animator before the chosen state is played from normalized time 0.
            animator_.Rebind();
            animator_.Play(state_length_pair.pPair1, -1, 0.0f);

            // A longer throw plays more slowly: a multiplier of 2 gives a relative speed of 0.5. A
            // multiplier of zero would give an infinite speed.
            animator_time_applier_.pRelativeSpeed = 1f / length_multiplier;

            is_first_frame_ = true;
        }

        /// <summary>
        /// Keeps the end point off the wall. With start (0,0), dist (10,0) and margins 0.15 and
        /// 0.5, a wall at (4,0) gives 4 × 0.15 = 0.6 ≥ 0.5, so the end point is (3.4,0). A wall at
        /// (2,0) falls to the absolute branch and gives (1.5,0).
        /// </summary>
        private Vector2 GetClosestValidPointToWall(RaycastHit2D ray, Vector2 start_pos, Vector2 dist)
        {
            Vector2 wall_pos = ray.point;
            if ((wall_pos - start_pos).magnitude * relative_dist_to_wall_ >= absolute_dist_to_wall_)
            {
                return Vector2.Lerp(wall_pos, start_pos, relative_dist_to_wall_);
            }
            else
            {
                Vector2 absolute_dist_to_wall_point = wall_pos - dist.normalized * absolute_dist_to_wall_;
                // If backing off the full margin would pass behind the start, as with a wall at
                // (0.3,0) giving (-0.2,0), the dot product is negative and the throw ends at the
                // start point.
                return Vector2.Dot(absolute_dist_to_wall_point - start_pos, dist) > 0.0f ? absolute_dist_to_wall_point : start_pos;
            }
        }

        /// <summary>
        /// Teardown order: the end callback gets the target after it has been unparented with its
        /// world position kept, then the IThrowables are notified, then target_ is cleared and this
        /// object is released to the pool.
        /// </summary>
        public void Abort()
        {
            animator_.Play("Empty");
            target_.transform.SetParent(null, true);

            if (end_callback_ != null)
            {
                end_callback_(target_);
            }

            for (int i = 0; i < throwable_components_.Length; ++i)
            {
                throwable_components_[i].ThrowEnded(this);
            }

            // With target_ null, Update stops positioning or notifying anything.
            target_ = null;

            ObjectPool.sSingleton.ReleaseInstance(gameObject, false);
        }

        public void AnimationEnd()
        {
            // Normal completion uses the same teardown as an abort.
            Abort();
        }

        /// <summary>
        /// Passes an arbitrary code to every IThrowable on the current target; it needs a prior
        /// initialization because throwable_components_ is only set there.
        /// </summary>
        public void SendNotification(int notification_code)
        {
            for (int i = 0; i < throwable_components_.Length; ++i)
            {
                throwable_components_[i].ThrowNotification(this, notification_code);
            }
        }

        /// <summary>
        /// Ground position and height are computed separately from the same x_ and y_ that drive
        /// UpdateTargetParentPosition.
        /// </summary>
        public Vector2 GetCurrentOnGroundPosition()
        {
            return BehaviourUtility.GetInterpolatedOnGroundPosition(point_1_.position, point_2_.position, x_);
        }

        public float GetCurrentHeight()
        {
            return BehaviourUtility.GetInterpolatedHeight(height_, y_);
        }

        private void UpdateTargetRotation()
        {
            if (is_target_rotation_enabled_)
            {
                target_.rotation = Quaternion.Euler(0.0f, 0.0f, start_rotation_ + target_rotation_);
            }
        }

        private void UpdateTargetParentScale()
        {
            target_parent_.localScale = target_parent_scale_;
        }

        private void UpdateTargetParentPosition()
        {
            target_parent_.position = BehaviourUtility.InterpolatePosition(point_1_.position, point_2_.position, height_, x_, y_);
        }

        /// <summary>
        /// Runs in the editor too, because of ExecuteInEditMode. It re-applies position, scale and
        /// rotation each frame while a target is attached.
        /// </summary>
        private void Update()
        {
            if (target_ != null)
            {
                if (is_first_frame_)
                {
                    x_ = 0.0f;
                    y_ = 0.0f;
                    is_first_frame_ = false;
                }

                UpdateTargetParentPosition();
                UpdateTargetParentScale();
                UpdateTargetRotation();

                // In edit mode the target is still moved, but the IThrowables get no per-frame
                // ThrowUpdate.
                if (!is_edit_mode_)
                {
                    for (int i = 0; i < throwable_components_.Length; ++i)
                    {
                        throwable_components_[i].ThrowUpdate(this);
                    }
                }
            }
        }
    }
}
