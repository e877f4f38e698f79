/*
 * A door that always reports itself open and never opens or closes; it only plays animations.
 * Locking and unlocking play the Locking or Unlocking state on every animator. A player staying in
 * its trigger starts a Shake, and the shake animation's end event returns it to Idle. On
 * acquisition it goes to Idle and raises the change event, which reports the door as open.
 */
using UnityEngine;
using System.Collections.Generic;
using Valrarel.Events;

using Priterix.Utilities;
using Priterix.GameManager;

namespace Priterix.LevelGeneration.KeyMaker
{
    public class PlayerOnlyDoorComponent : DoorComponentBase
    {
        // Status Name
        private const string kShakeStateName = "Shake";
        private const string kIdleStateName = "Idle";
        private const string kLockingStateName = "Locking";
        private const string kUnlockingStateName = "Unlocking";
        // Data Members
        [SerializeField]
        private List<Animator> animators_;
        private string current_state_;
        // Methods
        //-------------------------------------------------------------------
        // interface
        public override void SetLock(bool is_locked)
        {
            base.SetLock(is_locked);

            if (is_locked)
            {
                SetState(kLockingStateName);
            }
            else
            {
                SetState(kUnlockingStateName);
            }
        }

        /// <summary>
        /// OpenDoor and CloseDoor do nothing, because this door's open flag never changes.
        /// </summary>
        public override void CloseDoor(bool is_immediate)
        {
        }

        public override bool GetIsOpen()
        {
            return true;
        }

        public override void OpenDoor(bool is_immediate)
        {
        }
        //-------------------------------------------------------------------
        // Methods
        private void SetState(string state)
        {
            current_state_ = state;
            // Each animator plays the same state from its start on layer 0, so every animator must
            // define all four state names.
            for (int i = 0; i< animators_.Count; i++)
            {
                animators_[i].Play(state, 0, 0.0f);
            }
        }
        //-------------------------------------------------------------------
        // Event Callbacks
        public void OnAcquired_EventHandler(object sender, object parameter)
        {
            SetState(kIdleStateName);
            RaiseOnChanged();
        }

        public void PlayerTriggerStay_EventHandler(object sender, object parameter)
        {
            // The stay event can fire again and again; this check keeps the shake from restarting
            // until ShakeFinished_AnimationEvent sets the state back to Idle.
            if (current_state_ != kShakeStateName)
            {
                SetState(kShakeStateName);
            }
        }
        //-------------------------------------------------------------------
        // Animation Events
        [EventTarget]
        public void ShakeFinished_AnimationEvent()
        {
            SetState(kIdleStateName);
        }
        //-------------------------------------------------------------------
    }
}
