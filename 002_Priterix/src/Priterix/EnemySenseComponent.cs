/*
 * Chooses which seekable an enemy targets, tracks whether it can see that target and how to move
 * toward it, and reports the result to the seeker's state machine. InitializeOnCreated caches the
 * transform, and Initialize stores the ISeeker, creates the agro list and can subscribe to hits.
 * SetTargettingMethod supplies the validity and comparison delegates that SeekManagerComponent
 * uses to pick a target. Every raycast_interval_ of enemy time, Update re-targets according to
 * RetargettingMode, casts toward the target and pushes in_sense_event_ or not_in_sense_event_.
 * Movement code reads GetVectorToWaypoint, which goes straight when the target is visible and
 * otherwise follows the pathfinder.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using UnityEngine;
using Valrarel;

using Priterix.AI;
using Priterix.AI.Pathfinding;
using Priterix.CameraManager;
using Priterix.Effect;

namespace Priterix
{
    public class EnemySenseComponent : MonoBehaviour
    {
        /// <summary>
        /// Auto reselects on every refresh; IfOutOfReach reselects only when the target is lost, as
        /// tested in RefreshCanSeeTarget; Never keeps whatever target was last set.
        /// </summary>
        public enum RetargettingMode
        {
            Auto,
            IfOutOfReach,
            Never,
        }
        /// <summary>
        /// Agro added to a damage owner's entry for each hit it lands.
        /// </summary>
        public const float kAgroStep = 10.0f;

        [SerializeField]
        private bool use_pathfinder_ = false;
        //Tells if the enemy uses the pathfinder to move instead of directly
        public bool pUsePathfinder { get { return use_pathfinder_; } }
        [SerializeField]
        private bool circle_cast_ = false;

        //This tells if an agro callback should be added on Initialize
        [SerializeField]
        private bool add_agro_callback_ = true;
        //if false, the enemy won't notify his selected target of being targeted
        [SerializeField]
        private bool notify_targets_ = true;
        //Circle cast used to know if we can see player but are to close to him
        [SerializeField]
        private CircleCollider2D movement_collider_ = null;
        [SerializeField]
        private float sighting_range_ = 25f;
        /// <summary>
        /// Scales movement_collider_.radius into the circle-cast radius: a radius of 0.8 with ratio
        /// 0.5 gives a cast radius of 0.4.
        /// </summary>
        [SerializeField]
        private float circle_cast_ratio_ = 0.5f;
        //This is meant to be an economy, sending Raycasts is harder than 2 comparisons

        [SerializeField]
        private float raycast_interval_ = 0.5f;
        /// <summary>
        /// Seekable kinds passed to SeekManagerComponent on each SelectTarget.
        /// </summary>
        [SerializeField]
        private SeekableType[] seek_types_ = new SeekableType[] { SeekableType.NPC, SeekableType.Player };

        [SerializeField]
        private TankPathfinderWrapper pathfinder_ = null;

        [SerializeField]
        private LayerMask can_see_player_layer_mask;
        [SerializeField]
        private bool send_event_if_default_target_ = false;
        [SerializeField]
        private EnumInt not_in_sense_event_;
        [SerializeField]
        private EnumInt in_sense_event_;

        [SerializeField]
        private bool ignore_seekability_ = false;

        /// <summary>
        /// Read-only view that wraps agros_ itself, so it shows later additions; it is null until
        /// Initialize runs.
        /// </summary>
        public ReadOnlyCollection<Pair<ISeekable, float>> pAgros { get { return agros_readonly_; } }
        private List<Pair<ISeekable, float>> agros_;
        private ReadOnlyCollection<Pair<ISeekable, float>> agros_readonly_;

        private float boost_factor_ = 1;

        private Vector2 vector_to_target_ = Vector2.zero;
        private Vector2 direction = Vector2.zero;
        private RetargettingMode retargetting_ = RetargettingMode.Never;

        public ISeekable pSelectedTarget { get { return selected_target_; } }
        public bool pHaveTarget { get { return pSelectedTarget != null; } }
        public bool pFoundTarget { get; set; }

        private ISeeker seeker_;

        private Transform m_transform;

        /// <summary>
        /// Adds kAgroStep to the damager's entry, matched by reference, or creates a new entry
        /// starting at kAgroStep. Three hits from one owner give 30. Damage from owners that are
        /// not ISeekable changes nothing.
        /// </summary>
        public void OnHit_EventHandler(MonoBehaviour damagedOwnerComponent, DamageEffect damageEffect, float applyedDamagePoint)
        {
            IDamageOwner damager = damageEffect.GetOwner();
            if (damager is ISeekable)
            {
                ISeekable seekable = (ISeekable)damageEffect.GetOwner();
                for (int i = 0; i < agros_.Count; i++)
                {
                    if ((object)agros_[i].pPair1 == (object)seekable)
                    {
                        agros_[i].pPair2 += kAgroStep;
                        return;
                    }
                }
                agros_.Add(new Pair<ISeekable, float>(seekable, kAgroStep));
            }
        }

        /// <summary>
        /// Starts at 0, so the first Update with non-negative enemy time does a full refresh, which
        /// already uses seeker_ and m_transform.
        /// </summary>
        private float next_raycast_ = 0;

        private void Update()
        {
            RefreshCanSeeTarget();
        }
        private bool can_see_target_ = false;
        private TargetValidForSeekCheck target_validity_;
        private TargetForSeekComparison target_comparison_;
        private ISeekable default_target_;

        /// <summary>
        /// Notifications go out only when the target changes and notify_targets_ is set: the old
        /// target is told false before the new one is told true. Setting the same target again
        /// sends nothing.
        /// </summary>
        public void SetTarget(ISeekable target)
        {

            ISeekable old_target = selected_target_;
            selected_target_ = target;

            if (notify_targets_ && old_target != selected_target_)
            {
                if (old_target != null)
                {
                    old_target.NotifyBeingTargeted(false);
                }
                if (selected_target_ != null)
                {
                    selected_target_.NotifyBeingTargeted(true);
                }
            }
        }
        //Called by the user. will set the target to default_target if it's not reachable during retargetting, else search in seek types array
        public void SetRetargettingMode(RetargettingMode retargetting_mode)
        {
            retargetting_ = retargetting_mode;
        }
        /// <summary>
        /// The delegates are stored before the optional SelectTarget because SelectTarget passes
        /// them on to SeekManagerComponent.
        /// </summary>
        public void SetTargettingMethod(RetargettingMode retargetting_mode, TargetValidForSeekCheck target_validity, TargetForSeekComparison target_comparison, ISeekable default_target = null, bool select_now = true)
        {
            default_target_ = default_target;
            SetRetargettingMode(retargetting_mode);
            target_validity_ = target_validity;
            target_comparison_ = target_comparison;
            if (select_now)
            {
                SelectTarget();
            }
        }

        /// <summary>
        /// When the manager finds nothing, pFoundTarget becomes false and default_target_, which
        /// may be null, is selected instead.
        /// </summary>
        private void SelectTarget()
        {
            ISeekable target = SeekManagerComponent.sSingleton.SelectTarget(seek_types_, target_validity_, target_comparison_);
            pFoundTarget = target != null;
            if(!pFoundTarget)
            {
                target = default_target_;
            }
            SetTarget(target);
        }

        private ISeekable selected_target_;

        public Vector2 GetSelectedTargetVector()
        {
            // Vector from this enemy to the target's move transform; without a target this
            // object's world position is returned instead.
            if (pSelectedTarget != null)
                return pSelectedTarget.GetMoveTransform().position - m_transform.position;
            return transform.position;
        }

        public Vector2 GetSelectedTargetVector(Vector2 target_offset)
        {
            Vector2 selected_target_vector = GetSelectedTargetVector();

            // The offset is added only while the pathfinder has no path; pathfinder_ must be
            // assigned for this overload.
            if (!pathfinder_.pHasPath)
                return selected_target_vector + target_offset;

            return selected_target_vector;
        }

        /// <summary>
        /// With line of sight the result is final_offset_ + target position - from_pos, so from
        /// (0,0) with the target at (3,4) and offset (1,0) it is (4,4), and the pathfinder is
        /// switched off. Otherwise a pathfinder user gets the vector to the next waypoint. If no
        /// waypoint is found, not_in_sense_event_ is pushed and the previous vector is returned, as
        /// it also is without a pathfinder.
        /// </summary>
        public Vector2 GetVectorToWaypoint(Vector2 from_pos, float tolerance, Vector2 final_offset_)
        {
            if (CanSeeTarget())
            {
                vector_to_target_ = final_offset_ + (Vector2)pSelectedTarget.GetMoveTransform().position - from_pos;

                if (pathfinder_ != null) pathfinder_.enabled = false;
            }
            else if (pUsePathfinder)
            {
                pathfinder_.enabled = true;
                Vector2 waypoint;
                if (pathfinder_.GetNextWaypoint(from_pos, tolerance, pSelectedTarget.GetMoveTransform(), pSelectedTarget.GetIsSeekableNow, out waypoint) && pathfinder_.pHasPath)
                {
                    vector_to_target_ = waypoint - from_pos;
                }
                else
                {
                    seeker_.pHFSM.PushEvent(not_in_sense_event_.enum_int_);
                }
            }

            

            return vector_to_target_;
        }

        public void StoreSelectedPlayerVector()
        {
            // Needs a selected target; the snapshot stays fixed until this is called again.
            stored_selected_target_vector_ = pSelectedTarget.GetMoveTransform().position - m_transform.position;
        }
        private Vector2 stored_selected_target_vector_;

        public Vector2 ReadStoredSelectedPlayerVector()
        {
            return stored_selected_target_vector_;
        }

        public bool CanSeeTarget()
        {
            return can_see_target_;
        }


        private void RefreshCanSeeTarget()
        {
            // Between refreshes can_see_target_ keeps its last value and no state machine event is
            // pushed.
            if (Time.pEnemy.pTime < next_raycast_)
                return;
            if (retargetting_ == RetargettingMode.Auto)
            {
                SelectTarget();
            }
            next_raycast_ = Time.pEnemy.pTime + raycast_interval_;
            if (pSelectedTarget != null && pSelectedTarget.GetMoveTransform() != null)
            {
                if (ignore_seekability_ || pSelectedTarget.GetIsSeekableNow())
                {
                    RaycastHit2D hit;
                    if (circle_cast_)
                    {
                        hit = Physics2D.CircleCast(m_transform.position, movement_collider_.radius * circle_cast_ratio_, pSelectedTarget.GetMoveTransform().position - m_transform.position, sighting_range_, can_see_player_layer_mask);
                    }
                    else
                    {
                        hit = Physics2D.Raycast(m_transform.position, pSelectedTarget.GetMoveTransform().position - m_transform.position, sighting_range_, can_see_player_layer_mask);
                    }
                    // Counts as seen when the first hit carries any ISeekable component, not
                    // necessarily the selected one; can_see_player_layer_mask decides which
                    // colliders can block the cast.
                    can_see_target_ = hit.collider != null && hit.transform.GetComponent<ISeekable>() != null;
                }
                else
                {
                    can_see_target_ = false;
                }
            }
            else
            {
                can_see_target_ = false;
            }

            // && binds tighter than ||, so IfOutOfReach reselects when the target is unseen and no
            // pathfinder is used, or there is no target, or the target is not seekable. A
            // pathfinder enemy keeps an unseen target.
            if (!can_see_target_ && !pUsePathfinder || pSelectedTarget == null || !pSelectedTarget.GetIsSeekableNow())
            {
                if (retargetting_ == RetargettingMode.IfOutOfReach)
                {
                    SelectTarget();
                }
            }
            // One event is pushed on every refresh. In sense needs a seekable target that is seen
            // or reachable by pathfinder, and it must not be the default target unless
            // send_event_if_default_target_ is set.
            if (pSelectedTarget != null && ( send_event_if_default_target_ || ( pSelectedTarget != default_target_ )) && pSelectedTarget.GetIsSeekableNow() && (CanSeeTarget() || pUsePathfinder))
            {
                seeker_.pHFSM.PushEvent(in_sense_event_.enum_int_);
            }
            else
            {
                seeker_.pHFSM.PushEvent(not_in_sense_event_.enum_int_);
            }
        }

        public bool IsTargetReached(float distance)
        {
            if (pSelectedTarget == null || !pSelectedTarget.GetIsSeekableNow())
                return false;
            // Compares squared lengths: a vector of (3,4) with distance 5 gives 25 <= 25, so the
            // target counts as reached.
            return GetSelectedTargetVector().sqrMagnitude <= distance * distance;
        }

        public bool IsReachValidInScreenY(float threshold)
        {
            // The screen centre is converted to world space, and only the vertical gap to it is
            // tested.
            Vector2 screen_center = CameraManagerComponent.sSingleton.ScreenToWorldPoint(new Vector2(Screen.width * 0.5f, Screen.height * 0.5f));

            return Mathf.Abs(m_transform.position.y - screen_center.y) <= threshold;
        }

        private void OnDrawGizmosSelected()
        {
            Gizmos.color = Color.red;
            Gizmos.DrawLine(transform.position, (Vector2)transform.position + vector_to_target_);
        }
        /// <summary>
        /// Must run before Update, which reads m_transform.
        /// </summary>
        public void InitializeOnCreated()
        {
            m_transform = GetComponent<Transform>();
        }
        public void Initialize(ISeeker seeker)
        {
            seeker_ = seeker;

            agros_ = new List<Pair<ISeekable, float>>();
            agros_readonly_ = agros_.AsReadOnly();

            if (add_agro_callback_)
            {
                // Calling Initialize again would add this handler a second time and replace the
                // agro list.
                seeker_.pHealthComponent.OnHit += OnHit_EventHandler;
            }
        }
    }
}
