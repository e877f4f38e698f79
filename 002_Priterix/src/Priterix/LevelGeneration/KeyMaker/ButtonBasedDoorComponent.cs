/*
 * Runs a door whose Animator moves through four named states; the door opens when a player enters
 * a button trigger, and each change is reported through the base class event. Outside calls and
 * animation events all go through SetState, which plays the animator state, stores it in
 * current_state_ and plays sound cues when the state really changes. It raises the change event
 * when the open flag flips, or on the first call after acquisition. A non-immediate OpenDoor or
 * CloseDoor starts the Opening or Closing animation, and that animation's end event calls back
 * with is_immediate true to settle in Opened or Closed.
 */
using UnityEngine;
using System.Collections.Generic;
using Valrarel.Events;

using Priterix.Utilities;
using Priterix.GameManager;

namespace Priterix.LevelGeneration.KeyMaker
{
    public class ButtonBasedDoorComponent : DoorComponentBase
    {
        //-------------------------------------------------------------------
        // Public Features

        // Constants

        //-------------------------------------------------------------------

        // Status Name
        public const string kOpenedStateName = "Opened";
        /// <summary>
        /// These strings are passed straight to Animator.Play and also stored in current_state_, so
        /// they must match the state names in the door's animator controller exactly.
        /// </summary>
        public const string kClosedStateName = "Closed";
        public const string kOpeningStateName = "Opening";
        public const string kClosingStateName = "Closing";
        //-------------------------------------------------------------------

        public const float kDoorOpeningWindow = 0.8f;

        //-------------------------------------------------------------------

        //-------------------------------------------------------------------
        // Private Features

        // Serializable Features

        [SerializeField]
        private Animator animator_;
        /// <summary>
        /// Animators for the button visuals, all driven with the same clip names; null entries are
        /// skipped by PlayButtonAnimations.
        /// </summary>
        [SerializeField]
        private List<Animator> buttons_;

        [SerializeField]
        private Sprite button_pressed_sprite_;

        [SerializeField]
        private Sprite button_up_sprite_;

        [SerializeField]
        private Sprite button_locked_sprite_;

        /// <summary>
        /// When this is null, state changes play no sounds but still raise change events.
        /// </summary>
        [SerializeField]
        private Priterix.Sound.GenericFMODEventHandler generic_fmod_event_handler_;

        // Data Members

        private string current_state_;

        /// <summary>
        /// Goes up on each button trigger enter and down on each exit.
        /// </summary>
        private int players_in_button_area_;

        /// <summary>
        /// Stays false until the first SetState after acquisition. That first SetState then raises
        /// the change event even if the open flag did not change, so listeners learn the starting
        /// state.
        /// </summary>
        private bool initialized_;

        // Event Call Backs

        public void OnAcquired_EventHandler(object sender, object parameter)
        {
            // Setting Closed and clearing initialized_ before CloseDoor(true) has a purpose: that
            // call sees no change in the open flag and no state change, so no sound plays. The
            // change event is still raised, because initialized_ is false.
            current_state_ = kClosedStateName;
            initialized_ = false;

            SetLock(false);

            CloseDoor(true);
            // This runs after SetLock(false), so it replaces the 'Button - Unlocking' clip that
            // SetLock just started.
            PlayButtonAnimations("Button - Idle");
        }
        // Animation Events

        private void Opened_AnimationEvent()
        {
            // Called when the opening animation ends. The flag goes from not open to open, so the
            // change event fires only now, not when opening began.
            OpenDoor(true);
        }
        private void Closed_AnimationEvent()
        {
            CloseDoor(true);
        }

        public void DoorButtonTriggerEnter_EventHandler(object sender, object parameter)
        {
            players_in_button_area_++;
            // The door opens only when it is unlocked, not already open and not opening. If a
            // player enters during Closing, OpenDoor reverses the animation from its current
            // point.
            if (!pIsLocked && !GetIsOpen() && current_state_ != kOpeningStateName)
            {
                OpenDoor(false);
                PlayButtonAnimations("Button - Opening");
            }
        }

        public void DoorButtonTriggerExit_EventHandler(object sender, object parameter)
        {
            players_in_button_area_--;
        }

        // Methods

        //-------------------------------------------------------------------

        private bool GetIsOpening()
        {
            return (current_state_ == kOpeningStateName);
        }

        private void PlayButtonAnimations(string animationName)
        {
            for (int i = 0; i < buttons_.Count; i++)
            {
                if (buttons_[i] != null)
                {
                    buttons_[i].Play(animationName);
                }
            }
        }

        private void SetState(string state, float normalized_time)
        {
            bool was_opened = GetIsOpen();

            // Layer 0 is played from the given normalized time, which lets a reversal start
            // partway through the clip.
            animator_.Play(state, 0, normalized_time);

            string old_state = current_state_;
            current_state_ = state;

            {
                bool is_opened = GetIsOpen();
                // Sounds play only on a real state change. Closing has no case, so starting to
                // close plays no sound.
                if (current_state_ != old_state && generic_fmod_event_handler_ != null)
                {
                    switch (state)
                    {
                        case kOpeningStateName:
                            {
                                generic_fmod_event_handler_.FMODEvent_CaveDoorOpen();
                                generic_fmod_event_handler_.FMODEvent_CaveDoorLoop();
                                break;
                            }
                        case kOpenedStateName:
                            {
                                generic_fmod_event_handler_.FMODEvent_CaveDoorLoopStop();
                                generic_fmod_event_handler_.FMODEvent_CaveDoorClose();
                                break;
                            }
                        case kClosedStateName:
                            {
                                generic_fmod_event_handler_.FMODEvent_CaveDoorLoopStop();
                                break;
                            }
                    }
                }
                // Example: Opening to Opened flips the flag from false to true and raises the
                // event. Closed to Opening does not flip it, so no event is raised.
                if (!initialized_ || is_opened != was_opened)
                {
                    initialized_ = true;
                    RaiseOnChanged();
                }
            }
        }

        private float GetNormalizedTime()
        {
            // normalizedTime can go above 1 once a clip has run past its end, so it is clamped to
            // 0..1 before it is mirrored.
            return Mathf.Clamp(animator_.GetCurrentAnimatorStateInfo(0).normalizedTime, 0.0f, 1.0f);
        }
        //-------------------------------------------------------------------
        // interface

        // Functionality

        //-------------------------------------------------------------------
        // DoorComponentBase implementation

        public override bool GetIsOpen()
        {
            return (current_state_ == kOpenedStateName);
        }
        //-------------------------------------------------------------------
        public override void OpenDoor(bool is_immediate)
        {
            // An immediate open always jumps to Opened at time 0. If the door is already Opened,
            // SetState sees no change and plays no sound and raises no event.
            if (is_immediate)
            {
                SetState(kOpenedStateName, 0.0f);
            }
            else
            {
                // A non-immediate open acts only from Closed or Closing. Any other value, such as
                // a state not yet set before acquisition, falls to default and does nothing.
                switch (current_state_)
                {
                    case kOpenedStateName:
                    case kOpeningStateName:
                        {
                            break;
                        }
                    case kClosedStateName:
                        {
                            SetState(kOpeningStateName, 0.0f);
                            break;
                        }
                    case kClosingStateName:
                        {
                            // Progress is mirrored: a Closing animation at 0.3 resumes as Opening
                            // at 0.7, so the door turns back from where it is.
                            SetState(kOpeningStateName, 1.0f - GetNormalizedTime());
                            break;
                        }
                    default:
                        {
                            break;
                        }
                }
            }
        }
        //-------------------------------------------------------------------
        public override void CloseDoor(bool is_immediate)
        {
            if (is_immediate)
            {
                SetState(kClosedStateName, 0.0f);
            }
            else
            {
                switch (current_state_)
                {
                    case kOpenedStateName:
                        {
                            SetState(kClosingStateName, 0.0f);
                            break;
                        }
                    case kOpeningStateName:
                        {
                            // Same mirroring in reverse: an Opening animation at 0.25 continues as
                            // Closing from 0.75.
                            SetState(kClosingStateName, 1.0f - GetNormalizedTime());
                            break;
                        }
                    case kClosedStateName:
                    case kClosingStateName:
                        {
                            break;
                        }
                    default:
                        {
                            break;
                        }
                }
            }
        }
        //-------------------------------------------------------------------
        public override void SetLock(bool is_locked)
        {
            base.SetLock(is_locked);

            // This reads the base flag set just above. Calling SetLock(false) on a door that is
            // already unlocked replays the unlocking clip on the buttons.
            if (pIsLocked)
            {
                PlayButtonAnimations("Button - Locked");
            }
            else
            {
                PlayButtonAnimations("Button - Unlocking");
            }
        }
        //-------------------------------------------------------------------
    }
}
