/*
 * Applies the values of the active handle on a ManorManagerHandle stack to the home scene: whether
 * the door is open, the roof and wall overlay opacity, the global light colour, and the opacity of
 * the lamp and window glow sprites. It also runs in edit mode, so in the editor the door is
 * switched by swapping its sprite, and in play mode by its Animator. Each Update compares the
 * handle's values with cached copies and touches the scene only when one differs. The caches are
 * seeded on the first Update after Start.
 */
using UnityEngine;
using Valrarel.Utilities;
using Priterix.GameManager;
using Priterix.Narrative;
using Priterix.Lighting;
using Priterix.CameraManager;
using Priterix.UI;

namespace Priterix.Home
{
    [ExecuteInEditMode]
    public class HomeObjectsManagerComponent
        : MonoBehaviour
    {
        [SerializeField]
        ManorHandleStack control_handle_stack_;
        public Valrarel.Handle.ControlHandleStack<ManorManagerHandle> pControlHandleStack
        { get { return control_handle_stack_; } }

        [SerializeField]
        ManorManagerHandle home_objects_handle_;

        [SerializeField]
        GameObject home_door_;
        bool is_home_door_open_;
        private void UpdateHomeDoor()
        {
            // In play mode the door Animator's IsOpen parameter drives the visuals; outside play
            // mode the sprite is set directly. The door light follows the open state either way.
            if (is_home_door_open_ != control_handle_stack_.pActiveHandle.pIsHomeDoorOpen)
            {
                is_home_door_open_
                    = control_handle_stack_.pActiveHandle.pIsHomeDoorOpen;
                if (Application.isPlaying)
                {
                    home_door_.GetComponent<Animator>()
                        .SetBool("IsOpen", is_home_door_open_);
                }
                else
                {
                    home_door_.GetComponent<SpriteRenderer>().sprite
                        = is_home_door_open_
                        ? home_door_open_sprite_ : home_door_closed_sprite_;
                }
                door_light_.enabled = is_home_door_open_;
            }
        }
        [SerializeField]
        Sprite home_door_open_sprite_;
        [SerializeField]
        Sprite home_door_closed_sprite_;
        private void InitializeHomeDoor()
        {
            is_home_door_open_ = home_door_.GetComponent<Animator>()
                .GetBool("IsOpen");
        }

        [SerializeField]
        SpriteRenderer home_overlay_roof_;
        [SerializeField]
        SpriteRenderer home_overlay_wall_;
        float home_overlay_opacity_;
        /// <summary>
        /// Overlay opacity also scales the glow sprites, so they are refreshed here as well as when
        /// the day time changes.
        /// </summary>
        private void UpdateHomeOverlay()
        {
            if (home_overlay_opacity_ != control_handle_stack_.pActiveHandle
                .pHomeOverlayOpacity)
            {
                home_overlay_opacity_ = control_handle_stack_.pActiveHandle
                    .pHomeOverlayOpacity;
                home_overlay_roof_.SetAlpha(home_overlay_opacity_);
                home_overlay_wall_.SetAlpha(home_overlay_opacity_);
                UpdateLightSpritesOpacity();
            }
        }
        private void InitializeHomeOverlay()
        {
            home_overlay_opacity_ = home_overlay_roof_.color.a;
        }
        [SerializeField]
        ValrarelLight light_;
        [SerializeField]
        Color night_color_;
        float day_time_;
        private void UpdateDayNight()
        {
            if (control_handle_stack_.pActiveHandle.pDayTime != day_time_)
            {
                day_time_ = control_handle_stack_.pActiveHandle.pDayTime;
                // A day time of 0 gives white light and 1 gives night_color_; 0.5 lands halfway
                // between them. Color.Lerp clamps values outside 0..1.
                light_.pColor = Color.Lerp(Color.white, night_color_, day_time_);
                UpdateLightSpritesOpacity();
            }
        }
        private void InitializeDayNight()
        {
            // -1 forces the first comparison to differ unless the handle's day time is itself -1,
            // so the light and glow are applied on the first Update.
            day_time_ = -1.0f;
        }

        bool should_initialize_ = false;
        private void UpdateLightSpritesOpacity()
        {
            // Glow shows only when the overlay is visible and it is night. For example, an overlay
            // of 0.5 and a day time of 0.8 give an alpha of 0.4.
            float opacity = home_overlay_opacity_ * day_time_;
            left_lamp_light_.SetAlpha(opacity);
            right_lamp_light_.SetAlpha(opacity);
            left_window_light_.SetAlpha(opacity);
            right_window_light_.SetAlpha(opacity);
            uppper_window_light_.SetAlpha(opacity);
            door_light_.SetAlpha(opacity);
        }
        
        private void Start()
        {
            should_initialize_ = true;
        }
        
        private void Update()
        {
            // The door and overlay caches are read from the scene's current state, so the first
            // comparisons react only to real differences from the handle.
            if (should_initialize_)
            {
                InitializeHomeDoor();
                InitializeHomeOverlay();
                InitializeDayNight();
                should_initialize_ = false;
            }
            // With no active handle, the scene keeps whatever it last showed.
            if (control_handle_stack_.pActiveHandle != null)
            {
                UpdateHomeDoor();
                UpdateHomeOverlay();
                UpdateDayNight();
            }
        }
        [SerializeField]
        SpriteRenderer left_lamp_light_;
        [SerializeField]
        SpriteRenderer right_lamp_light_;
        [SerializeField]
        SpriteRenderer left_window_light_;
        [SerializeField]
        SpriteRenderer right_window_light_;
        [SerializeField]
        SpriteRenderer uppper_window_light_;
        [SerializeField]
        SpriteRenderer door_light_;
    }
}
