/*
 * Drives an entity's animation by hand instead of through an Animator. Each Update resolves the
 * current state object's state name, finds the clip with that name and samples it onto the
 * animator object at time_, wrapped to the clip length. In the editor the state is re-resolved
 * every frame, so inspector changes show at once. In play mode it is re-resolved only when the
 * state object changes.
 */
using UnityEngine;

using System.Collections.Generic;

namespace Priterix.Narrative
{
    [ExecuteInEditMode]
    public class EntityAnimationHandler : MonoBehaviour {

        [SerializeField]
        Sprite default_sprite_;

        [SerializeField]
        GameObject character_animator_game_object_;

        [SerializeField]
        List<AnimationClip> character_animation_clips_;

        [SerializeField]
        GameObject state_game_object_;
        [SerializeField]
        float speed_factor_;

        /// <summary>
        /// The last state object seen in play mode, used to detect a change.
        /// </summary>
        GameObject active_state_game_object_;
        public EntityAnimationState active_state_;
        AnimationClip active_animation_clip_;
        /// <summary>
        /// Playback time set from outside; it wraps, so any non-negative value loops the clip.
        /// </summary>
        [SerializeField]
        public float time_;

        
        public EntityAnimationHandler()
        {
            speed_factor_ = 1;
        }

        /// <summary>
        /// Targets the first SpriteRenderer found on this object or its children.
        /// </summary>
        public void SetDefaultSprite()
        {
            GetComponentInChildren<SpriteRenderer>().sprite = default_sprite_;
        }
        public void SetDefaultSprite_EventHandler(object sender, object parameter)
        {
            SetDefaultSprite();
        }

        void UpdateActiveState()
        {
            // In edit mode both lookups run every frame, so a renamed state or an edited clip list
            // takes effect without swapping objects.
            if(!Application.isPlaying)
            {
                active_state_ = (state_game_object_ == null) ? null : state_game_object_.GetComponent<EntityAnimationState>();
                UpdateActiveClip();
            }
            else if(state_game_object_ != active_state_game_object_)
            {
                active_state_game_object_ = state_game_object_;
                active_state_ = (active_state_game_object_ == null) ? null : active_state_game_object_.GetComponent<EntityAnimationState>();

                UpdateActiveClip();
            }
        }
        /// <summary>
        /// Clears the clip when there is no state or no clip list; otherwise it falls back to null
        /// if no clip matches.
        /// </summary>
        void UpdateActiveClip()
        {
            if (active_state_ == null)
            {
                active_animation_clip_ = null;
                return;
            }
            if (character_animation_clips_ == null)
            {
                active_animation_clip_ = null;
                return;
            }

            // Matches on the exact clip name; the first clip with that name wins.
            active_animation_clip_  = character_animation_clips_.Find((AnimationClip clip) => {return clip.name == active_state_.pStateName ;});
        }

        void Update()
        {
            
            UpdateActiveState();
            if (character_animator_game_object_ != null)
            {
                if (active_animation_clip_ != null)
                {
                    // The modulo wraps time, so for a 2-second clip time_ 5.5 samples at 1.5.
                    active_animation_clip_.SampleAnimation(character_animator_game_object_, (time_ % active_animation_clip_.length));
                }

            }

        }
    }
}
