/*
 * Represents a narrative entity that at most one sequence can occupy at a time, and exposes its
 * renderers, collider and light for visibility control. SetActiveSequence moves the entity between
 * sequences. It keeps both sides' active-entity lists in step and raises busy or free events only
 * when the entity's state actually flips. A one-shot OnFirstRelease event lets listeners react to
 * the next release. Each listener is dropped after it fires.
 */
using UnityEngine;
using Valrarel.Events;
using Priterix.Home;
using Valrarel.Utilities;

namespace Priterix.Narrative
{
    public class EntityComponent : MonoBehaviour {

        /// <summary>
        /// The occupying sequence; null means the entity is free.
        /// </summary>
        SequenceComponent active_sequence_component_;

        [SerializeField]
        EntityEnum entity_enum_;


        [SerializeField]
        GameObject light_object_;
        [SerializeField]
        SpriteRenderer main_sprite_renderer_;
        [SerializeField]
        SpriteRenderer shadow_sprite_renderer_;
        [SerializeField]
        Collider2D collider_;


        /// <summary>
        /// One-shot: RaiseOnFirstRelease clears all handlers after invoking them.
        /// </summary>
        public event EntitySequenceActionDelegate OnFirstRelease;


        [ValrarelEventAttribute(typeof(EntityComponent), "sender")]
        [SerializeField]
        ValrarelEvent on_added_to_container_;
        [ValrarelEventAttribute(typeof(EntityComponent), "sender")]
        [SerializeField]
        ValrarelEvent on_became_busy_;
        [ValrarelEventAttribute(typeof(EntityComponent), "sender")]
        [SerializeField]
        ValrarelEvent on_became_free_;
        [ValrarelEventAttribute(typeof(ManorComponent), "manor", typeof(ManorPartEnum), "new_state")]
        [SerializeField]
        ValrarelEvent on_manor_state_change_;


        public SequenceComponent pActiveSequenceComponent
        {
            get {return active_sequence_component_;}
        }
        /// <summary>
        /// True exactly when a sequence holds the entity.
        /// </summary>
        public bool pIsBusy
        {
            get {return (active_sequence_component_ != null);}
        }
        public EntityResetComponent pResetComponent
        {
            get;
            set;
        }
        public EntityEnum pEntityEnum
        {
            get {return entity_enum_;}
        }
        public SpriteRenderer pMainRenderer
        {
            get { return main_sprite_renderer_; }
        }
        public SpriteRenderer pShadowSpriteRenderer
        {
            get { return shadow_sprite_renderer_; }
        }
        public Collider2D pCollider
        {
            get { return collider_; }
        }

        /// <summary>
        /// Other code may set pResetComponent later; InDen needs it to be non-null.
        /// </summary>
        void Awake()
        {
            pResetComponent = GetComponent<EntityResetComponent>();
        }

        /// <summary>
        /// Invoked without a null check, so on_added_to_container_ must be assigned.
        /// </summary>
        public void InitializeInContainer()
        {
            on_added_to_container_.InvokeEvent(this, this);
        }
        public void ManorStateChanged(ManorComponent manor_component, ManorPartEnum destination)
        {
            if (on_manor_state_change_ != null)
            {
                on_manor_state_change_.InvokeEvent(this, manor_component, destination);
            }
        }

        /// <summary>
        /// Cases: free to sequence adds the entity and raises busy. Busy to null releases it and
        /// raises free. Busy to another sequence warns, releases and re-adds, but raises neither
        /// event. Free to null does nothing.
        /// </summary>
        public void SetActiveSequence(SequenceComponent sequence_component)
        {
            // Captured before active_sequence_component_ changes, because the branches below
            // depend on the prior state.
            bool is_busy = pIsBusy;
            bool new_entity = (sequence_component != null);

            if (is_busy && new_entity)
            {
                Valrarel.Utilities.LogUtility.Log("EntityContainer", entity_enum_ + " is already in use in " + (active_sequence_component_) , Valrarel.Utilities.LogTypeEnum.Warning);
            }
            // The release fires before the entity leaves its old sequence, so handlers receive the
            // sequence that still holds it.
            if (is_busy)
            {
                RaiseOnFirstRelease();
                //old
                active_sequence_component_.RemoveActiveEntity(this);
            }

            //change
            active_sequence_component_ = sequence_component;

            //new
            if (new_entity)
            {
                active_sequence_component_.AddActiveEntity(this);
            }

            // Passing the same sequence that already holds the entity counts as a reassignment, so
            // it removes and re-adds the entity with no event.
            if (is_busy && !new_entity)
            {
                on_became_free_.InvokeEvent(this, this);
            }
            else if (new_entity && !is_busy)
            {
                 on_became_busy_.InvokeEvent(this, this);
            }
        }


        /// <summary>
        /// One flag drives main sprite, shadow, light and collider together.
        /// </summary>
        public void SetVisibilitiesAndCollider(bool visibility)
        {
            SetVisibility(visibility, visibility, visibility);
            SetColliderState(visibility);
        }
        public void SetColliderState(bool enabled)
        {
            if(collider_!=null)
            {
                collider_.enabled = enabled;
            }
        }
        public void SetVisibility(EntityVisibilityState visibility_state)
        {
            SetVisibility(visibility_state.pVisibility, visibility_state.pShadowVisibility, visibility_state.pLightVisibility);
        }
        public void SetVisibility(bool visibility, bool shadow_visibility, bool light_visibility)
        {
            if (main_sprite_renderer_ != null)
            {
                main_sprite_renderer_.enabled = visibility;
            }

            if (shadow_sprite_renderer_ != null)
            {
                shadow_sprite_renderer_.enabled = shadow_visibility;
            }
            

            if (light_object_ != null)
            {
                light_object_.SetActive(light_visibility);
            }
        }

        /// <summary>
        /// Reports false for any part that is not assigned. The light reflects its own active flag,
        /// not whether it is active in the hierarchy.
        /// </summary>
        public void GetVisibility(out bool visibility, out bool shadow_visibility, out bool light_visibility)
        {
            visibility = (main_sprite_renderer_ == null) ? false : main_sprite_renderer_.enabled;
            shadow_visibility = (shadow_sprite_renderer_ == null) ? false : shadow_sprite_renderer_.enabled;
            light_visibility = (light_object_ == null) ? false : light_object_.activeSelf;
        }


        public Animator GetAnimator()
        {
            return GetComponent<Animator>();
        }

        /// <summary>
        /// Treats any negative floor number as the den.
        /// </summary>
        public bool InDen()
        {
            return (pResetComponent.pMasterRenderOrderCalculator.pFloorNumber < 0);
        }
        /// <summary>
        /// Passes the current sequence to handlers. Calling this with no active sequence still
        /// clears the handlers, with null as the sequence.
        /// </summary>
        public void RaiseOnFirstRelease()
        {
            if (OnFirstRelease != null)
            {
                OnFirstRelease(this, active_sequence_component_);
            }
            OnFirstRelease = null;
        }
    }
}
