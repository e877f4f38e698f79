/*
 * Lets a hierarchical state machine drive the player's character in place of live input. After
 * Initialize, each change of active states is scanned for the first active state that implements
 * IPlayerInputController. If one exists, this component becomes the manager's active controller
 * and forwards every input query to that state; otherwise the normal player controller takes over.
 * GoToTarget, Stand and ExitAI only push events, and the machine's transitions decide which state
 * becomes active.
 */
using UnityEngine;
using Priterix.Player.Input;
using Valrarel;
using ZenraRen;
using Valrarel.Collection;
using Priterix.Tutorial;

namespace Priterix.Player.AI
{
    public class AIPlayerInputControllerComponent : PlayerInputControllerComponentBase
    {
        /// <summary>
        /// Refreshed on every change of active states. It is null while no AI state is active, and
        /// during that time the manager points at the normal controller instead.
        /// </summary>
        private IPlayerInputController active_controller_state_ = null;

        [SerializeField]
        private HFSMComponent ai_hfsm_;

        [SerializeField]
        private PlayerInputControllerManager input_controller_manager_;

        [SerializeField]
        private NormalPlayerInputControllerComponent normal_player_input_controller_;

        public void Initialize()
        {
            // Order matters: subscribe after the HFSM is built, then raise the event once so the
            // active controller matches the starting states without waiting for the first change.
            ai_hfsm_.InitializeHFSM();
            ai_hfsm_.pHFSM.OnActiveStatesChanged += PHFSM_OnActiveStatesChanged;
            ai_hfsm_.pHFSM.RaiseOnActiveStatesChanged();
        }

        private void PHFSM_OnActiveStatesChanged(LinkedArray<State> active_states)
        {
            // If several active states implement the interface, only the first in list order
            // answers input.
            active_controller_state_ = active_states.FindFirst((state) => { return state is IPlayerInputController; }) as IPlayerInputController;
            if(active_controller_state_ == null)
            {
                input_controller_manager_.pActiveInputController = normal_player_input_controller_;
            }
            else
            {
                input_controller_manager_.pActiveInputController = this;
            }
        }

        public void GoToTarget(Vector3 target, AIJobDoneDelegate on_target_reached)
        {
            // The target and the callback travel as event parameters in this order;
            // PlayerAI_MoveState.Enter reads index 0 as the Vector3 and index 1 as the
            // AIJobDoneDelegate.
            ai_hfsm_.PushEvent((int)AIPlayerEvents.AI_TO_POSITION, null, target, on_target_reached);
        }

        public void ExitAI()
        {
            ai_hfsm_.PushEvent((int)AIPlayerEvents.AI_TO_NORMAL_CONTROL, null);
        }

        public void Stand()
        {
            ai_hfsm_.PushEvent((int)AIPlayerEvents.AI_TO_STAND, null);
        }

        #region OVERRIDE_METHODS
        
        public override bool pJoystickBased
        {
            get
            {
                return false;
            }
        }

        public override void InitializeAsController(PlayerBase player)
        {
        
        }

        /// <summary>
        /// These forwarders rely on active_controller_state_ being set, which holds whenever the
        /// manager has this component as its active controller.
        /// </summary>
        public override bool GetAbilityInputState()
        {
            return active_controller_state_.GetAbilityInputState();
        }

        public override bool GetRollInputState()
        {
            return active_controller_state_.GetRollInputState();
        }

        public override Vector2 GetRollDirection(bool move_in_sense, Vector2 move_direction, DirectionEnum face_direction)
        {
            return active_controller_state_.GetRollDirection(move_in_sense, move_direction, face_direction);
        }

        public override Vector2 GetAimAxis(Vector2 current_aim_axis, InputStatesEnum input_state, Vector2 move_axis, Vector2 sensed_aim_axis, bool can_set_aim_axis_on_move_axis)
        {
            return active_controller_state_.GetAimAxis(current_aim_axis, input_state, move_axis, sensed_aim_axis, can_set_aim_axis_on_move_axis);
        }

        public override bool GetIsDivineRelicRequested()
        {
            return active_controller_state_.GetIsDivineRelicRequested();
        }

        public override bool GetIsInteractRequested()
        {
            return active_controller_state_.GetIsInteractRequested();
        }

        public override bool GetSoulSacrificeInputState()
        {
            return active_controller_state_.GetSoulSacrificeInputState();
        }

        public override bool GetPrimaryAttackInputState()
        {
            return active_controller_state_.GetPrimaryAttackInputState();
        }

        public override bool GetSecondaryAttackInputState()
        {
            return active_controller_state_.GetSecondaryAttackInputState();
        }

        public override bool GetSensedFaceAimAxis(PlayerBase player, out Vector2 vec)
        {
            return active_controller_state_.GetSensedFaceAimAxis(player, out vec);
        }

        public override bool GetSensedWeaponAimAxis(PlayerBase player, out Vector2 vec)
        {
            return active_controller_state_.GetSensedWeaponAimAxis(player, out vec);
        }

        public override bool GetSensedMoveAxis(out Vector2 vec)
        {
            return active_controller_state_.GetSensedMoveAxis(out vec);
        }

        #endregion
    }
}
