/*
 * Drives a companion that walks to a target once escorted. Escort stores the target and callbacks
 * and registers the companion as a seekable. StartEscort enables Update and shows the health bar
 * and minimap marker. Each update walks straight at the target while a throttled raycast can see
 * it, and otherwise follows waypoints from the tank pathfinder, whose paths are smoothed and
 * thinned as they arrive. Reaching the target calls the success callback; for a one-time escort it
 * also tears everything down. Death calls the fail callback and removes the companion the same
 * way.
 */
using UnityEngine;
using Priterix.Utilities;
using Priterix.Stat;
using Priterix.Effect;
using Priterix.UI;
using Priterix.VFX;

using Pathfinding;

using Priterix.AI.Pathfinding;
using Valrarel.Handle;
using Valrarel.Pool;
using Priterix.AI;
using Priterix.LevelGeneration.Link;

namespace Priterix.AI
{
    [RequireComponent(typeof(TankPathfinderWrapper))]
    public class EscorteeComponent : MonoBehaviour, ISeekable, ICharacter
    {
        #region PUBLIC_MEMBER
        /// <summary>
        /// Write-only: the new speed takes effect from the next Update.
        /// </summary>
        public float pMoveSpeed { set { move_speed_ = value; } }
        public InGameInteractibleComponent pInteractible { get { return interactible_; } }
        public EffectReceiver pMainEffectReceiver { get { return effect_receiver_; } }
        #endregion

        #region PRIVATE_MEMBER

        [SerializeField]
        private Transform           hit_transform_ = null;

        [SerializeField]
        private MovementComponent   movement_component_ = null;

        [SerializeField]
        private FaceDirectionComponent  face_component_ = null;

        /// <summary>
        /// Straight-line radius around the target that counts as arrival. Update also passes it to
        /// the pathfinder as the waypoint tolerance.
        /// </summary>
        [SerializeField]
        private float               reach_distance_;

        [SerializeField]
        private float               move_speed_;
        
        /// <summary>
        /// Layers the sight ray can hit. The first collider the ray meets decides visibility, so
        /// colliders on these layers block the view.
        /// </summary>
        [SerializeField]
        private LayerMask           can_see_target_layer_mask;

        [SerializeField]
        private EffectReceiver      effect_receiver_ = null;

        [SerializeField]
        private PrefabHandle        hp_bar_handle_ = null;

        [SerializeField]
        private StatComponent       stat_component_ = null;

        [SerializeField]
        private InGameInteractibleComponent interactible_ = null;

        [SerializeField]
        private TankPathfinderWrapper pathfinder_ = null;

        [SerializeField]
        private SimpleSmoothModifier smooth_modifier_ = null;

        [SerializeField]
        private MaterialPropertyBlockSetterComponent    material_setter_ = null;

        /// <summary>
        /// Seconds of level time between sight raycasts; CanSeeTarget returns the cached result in
        /// between.
        /// </summary>
        [SerializeField]
        private float raycast_interval_ = 0.5f;
        /// <summary>
        /// Length of the sight ray. A target farther away than this is never hit by the ray, so it
        /// is reached by pathfinding only.
        /// </summary>
        [SerializeField]
        private float sighting_range_ = 25f;
        /// <summary>
        /// After smoothing, waypoints closer than this to the path's first waypoint are dropped.
        /// </summary>
        [SerializeField]
        private float precision_ = 0.25f;

        private MinimapGizmoComponent minimap_gizmo_ = null;


        private HealthBar           hp_bar_ = null;
        private EscortConclusionDelegate    on_start_ = null;
        private EscortConclusionDelegate    on_success_ = null;
        private EscortConclusionDelegate    on_fail_ = null;

        private HealthComponent     health_component_ = null;
        private Transform target_ = null;
        /// <summary>
        /// Level time after which CanSeeTarget casts a new ray.
        /// </summary>
        private float next_raycast_ = 0f;
        /// <summary>
        /// Last direction handed out by GetVectorToWaypoint. It is returned again when the
        /// pathfinder has no new waypoint.
        /// </summary>
        private Vector2 vector_to_target_ = Vector2.zero;
        private bool can_see_target_ = false;
        /// <summary>
        /// Set by Escort; decides whether arrival ends the escort or leaves it running.
        /// </summary>
        private bool is_one_time_ = false;
        #endregion

        private void Awake()
        {
            Initilize();
        }

        /// <summary>
        /// Prepares the effect receiver before the health component that takes it, and starts
        /// disabled so Update cannot run before StartEscort. The interactible stays on. Runs from
        /// Awake; calling it again would subscribe all three handlers a second time.
        /// </summary>
        public void Initilize()
        {
            effect_receiver_.Initialize();

            health_component_ = GetComponent<HealthComponent>();
            health_component_.Initialize_OnCreated(this, stat_component_, effect_receiver_, null);

            this.enabled = false;
            interactible_.enabled = true;

            pathfinder_.path_found_callback_ += SmoothPath;
            health_component_.OnDie += Health_component__OnDie;
            health_component_.OnHit += Health_component__OnHit;
        }

        private void Health_component__OnHit(MonoBehaviour damagedOwnerComponent, DamageEffect damageEffect, float applyedDamagePoint)
        {
            PriterixUtility.Blink(VFXStaticDataContainer.sSingleton.pPlayerBlinkerPrefab, material_setter_);
        }

        private void Health_component__OnDie(MonoBehaviour damagedOwnerComponent, DamageEffect damageEffect, float applyedDamagePoint)
        {
            // Disabling first stops Update, so no success callback can follow the fail callback.
            this.enabled = false;

            if (on_fail_ != null) on_fail_();

            // Removes the entry that Escort added to the SeekManager.
            SeekManagerComponent.sSingleton.RemoveSeekable(this);

            if (hp_bar_ != null)
                RemoveHpBar();

            // The marker is created in StartEscort, so it is there only once the escort has started.
            if (minimap_gizmo_ != null)
                RemoveMinimapIndicator();
        }

        /// <summary>
        /// The pathfinder calls this when a path search ends. On success the waypoint list is
        /// smoothed and thinned in place; on failure only a warning is logged.
        /// </summary>
        private void SmoothPath(bool success, TankPathfinderWrapper wrapper)
        {
            if(success)
            {
                smooth_modifier_.SmoothSimple(wrapper.pWaypoints);
                Vector3 start = wrapper.pWaypoints[0];
                int i = 1;
                while (i < wrapper.pWaypoints.Count)
                {
                    // Every waypoint is compared with the first one, not with its neighbour.
                    // Example: with precision_ 0.25, the list (0,0), (0.1,0), (1,0) becomes (0,0),
                    // (1,0).
                    if (Vector3.Distance(start, wrapper.pWaypoints[i]) < precision_)
                    {
                        // The index does not advance after a removal, so the element that shifts
                        // into slot i is checked next.
                        wrapper.pWaypoints.RemoveAt(i);
                    }
                    else
                    {
                        i++;
                    }
                }
            }
            else
            {
                Debug.LogWarning("Escortee could not find its path.");
            }
        }

        /// <summary>
        /// Only stores the arguments and registers as a seekable; movement starts when StartEscort
        /// runs. A second call replaces the target and callbacks and calls AddSeekable again.
        /// </summary>
        public void Escort(Transform target, EscortConclusionDelegate on_start, EscortConclusionDelegate on_success, EscortConclusionDelegate on_fail, bool is_one_time = false)
        {
            target_ = target;
            on_start_ = on_start;
            on_success_ = on_success;
            on_fail_ = on_fail;
            is_one_time_ = is_one_time;

            SeekManagerComponent.sSingleton.AddSeekable(this);     
        }

        /// <summary>
        /// Turns the escortee from an idle interactible into a moving companion. The health bar is
        /// created only when a handle is assigned.
        /// </summary>
        private void StartEscort(object sender, object parameter)
        {
            if (on_start_ != null) on_start_();

            this.enabled = true;
            interactible_.enabled = false;

            if (hp_bar_handle_ != null)
            {
                SetHpBar();
            }

            SetMinimapIndicator();
        }

        #region ISEEKABLE

        public Transform GetHitTransform()
        {
            return hit_transform_;
        }

        public bool GetIsSeekableNow()
        {
            // Always true, so the escortee stays a valid target for as long as it is registered.
            return true;
        }

        public Transform GetMoveTransform()
        {
            return transform;
        }

        public SeekableType GetSeekableType()
        {
            return SeekableType.NPC;
        }

        public void NotifyBeingTargeted(bool state)
        {
        }

        #endregion

        public Vector2 GetSelectedTargetVector()
        {
            return target_.position - transform.position;
        }

        /// <summary>
        /// Returns the vector to the target plus the given offset when the pathfinder has no path,
        /// and the straight vector to the target otherwise.
        /// </summary>
        public Vector2 GetSelectedPlayerVector(Vector2 player_offset)
        {
            Vector2 vector_to_player = GetSelectedTargetVector();
            if (!pathfinder_.pHasPath)
            {
                return vector_to_player + player_offset;
            }

            return vector_to_player;
        }

        public Vector2 GetVectorToWaypoint(Vector2 from_pos, float tolerance, Vector2 final_offset_)
        {
            // While the target is in sight, returns the direct vector plus the offset and turns
            // the pathfinder off. Example: a target at (10,0), a start of (2,0) and an offset of
            // (0,1) give (8,1).
            if (CanSeeTarget())
            {
                vector_to_target_ = final_offset_ + (Vector2)target_.position - from_pos;
                if (pathfinder_ != null)
                {
                    pathfinder_.enabled = false;
                }
            }
            else
            {
                // Out of sight, the pathfinder is turned back on. A waypoint is used only when one
                // is found and a path exists; otherwise the previous vector is returned.
                pathfinder_.enabled = true;
                Vector2 next_waypoin;
                if (pathfinder_.GetNextWaypoint(from_pos, tolerance, target_, null, out next_waypoin) && pathfinder_.pHasPath)
                {
                    vector_to_target_ = next_waypoin - from_pos;
                }
            }

            return vector_to_target_;
        }

        public bool CanSeeTarget()
        {
            // Example: with an interval of 0.5, a refresh at 10.0 sets the next raycast time to
            // 10.5, and calls up to then return the cached result.
            if (Time.pLevel.pTime > next_raycast_)
            {
                RefreshCanSeeTarget();
            }
            return can_see_target_;
        }

        private void RefreshCanSeeTarget()
        {
            next_raycast_ = Time.pLevel.pTime + raycast_interval_;

            if (target_ != null)
            {
                RaycastHit2D hit = Physics2D.Raycast(transform.position, target_.position - transform.position, sighting_range_, can_see_target_layer_mask);
                // The target counts as seen only when the first collider hit carries an
                // EscortTestStarter; any other collider on the mask blocks sight.
                can_see_target_ = hit.collider != null && hit.transform.GetComponent<EscortTestStarter>() != null;
            }
            else
            {
                // With no target the escortee is never in sight, so GetVectorToWaypoint takes the
                // pathfinding branch.
                can_see_target_ = false;
            }
        }

        /// <summary>
        /// Steers by the waypoint direction but measures arrival by straight-line distance.
        /// Example: with reach_distance_ 1.5, a target 1.2 units away counts as reached even behind
        /// a wall.
        /// </summary>
        protected void Update()
        {
            Vector2 target_direction = GetVectorToWaypoint(transform.position, reach_distance_, Vector2.zero);
            Vector2 target_vector = GetSelectedTargetVector();
            Vector2 normalized_target_direction = target_direction.normalized;

            if (target_vector.sqrMagnitude <= reach_distance_ * reach_distance_)
            {
                // When is_one_time_ is false the component stays enabled, so this callback fires
                // on every frame the target is in reach.
                if(on_success_ != null) on_success_();

                if (is_one_time_)
                {
                    // hp_bar_ is set only when StartEscort found a handle, hence the null check.
                    if(hp_bar_ != null)
                       RemoveHpBar();

                    SeekManagerComponent.sSingleton.RemoveSeekable(this);
                    this.enabled = false;
                    RemoveMinimapIndicator();
                }
            }
            else
            { 
                face_component_.SetDirection(normalized_target_direction);
                movement_component_.AddSpeed(move_speed_ * normalized_target_direction, false);

                // The marker moves only while the escortee is moving.
                UpdateMinimapIndicator();
            }
        }

        /// <summary>
        /// A neutral modifier of 1 for the escortee.
        /// </summary>
        public float GetAgroModifier()
        {
            return 1.0f;
        }

        private void SetHpBar()
        {
            hp_bar_ = hp_bar_handle_.AcquireInstance(false).GetComponent<HealthBar>();
            hp_bar_.GetComponent<Canvas>().worldCamera = UI.UIParliament.sSingleton.pUICamera;
            hp_bar_.SetHealthComponent(health_component_);
        }

        private void RemoveHpBar()
        {
            // Hands the bar back to the ObjectPool instead of destroying it.
            ObjectPool.sSingleton.ReleaseInstance(hp_bar_.gameObject, false);
        }
        private void SetMinimapIndicator()
        {
            minimap_gizmo_ = PriterixUtility.AddGizmoToMinimap("Escortee", GizmoSpriteEnum.Escortee, GizmoColorEnum.Escortee, transform.position);
        }

        private void RemoveMinimapIndicator()
        {
            Destroy(minimap_gizmo_.gameObject);
        }
        private void UpdateMinimapIndicator()
        {
            minimap_gizmo_.SetPosition(transform.position);
        }
    }
}
