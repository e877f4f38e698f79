/*
 * Walks the AI-controlled player straight toward a point. Enter takes the target and a completion
 * callback from the event parameters and fixes the direction from the current position. Until the
 * target is reached, the move, face and weapon aim queries return that direction, aim follows the
 * move axis, and all action inputs return false. Update declares arrival once the player has
 * passed the target along that direction, then calls the callback, zeroes the vector and pushes
 * TARGET_REACHED.
 */
using UnityEngine;
using Priterix.Player.Input;
using Valrarel;
using ZenraRen;
using Valrarel.Collection;
using Priterix.Tutorial;
using Priterix.Player;
using Priterix.Player.AI;
using Valrarel.Utilities;


public class PlayerAI_MoveState : State, IPlayerInputController
{
    
    #region OVERRIDEN_METHODS

    public bool GetAbilityInputState()
    {
        return false;
    }

    public bool GetRollInputState()
    {
        return false;
    }

    public Vector2 GetRollDirection(bool move_in_sense, Vector2 move_direction, DirectionEnum face_direction)
    {
        return Vector2.zero;
    }

    public Vector2 GetAimAxis(Vector2 current_aim_axis, InputStatesEnum input_state, Vector2 move_axis, Vector2 sensed_aim_axis, bool can_set_aim_axis_on_move_axis)
    {
        return move_axis;
    }

    public bool GetIsDivineRelicRequested()
    {
        return false;
    }

    public bool GetIsInteractRequested()
    {
        return false;
    }

    public bool GetPotionUseInputState(int potion_index, bool current_potion_in_use_state)
    {
        return false;
    }

    public bool GetPrimaryAttackInputState()
    {
        return false;
    }

    public bool GetSecondaryAttackInputState()
    {
        return false;
    }

    public bool GetSoulSacrificeInputState()
    {
        return false;
    }

    public bool GetSensedFaceAimAxis(PlayerBase player, out Vector2 vec)
    {
        vec = move_vector_;
        return !is_target_reached_;
    }

    public bool GetSensedWeaponAimAxis(PlayerBase player, out Vector2 vec)
    {
        vec = move_vector_;
        return !is_target_reached_;
    }

    public bool GetSensedMoveAxis(out Vector2 vec)
    {
        vec = move_vector_;
        return !is_target_reached_;
    }

    #endregion

    #region PRIVATE_MEMBERS
 
    private Vector3 target_ = Vector3.zero;

    private AIJobDoneDelegate on_target_reached_ = null;

    private bool is_target_reached_ = false;
    
    /// <summary>
    /// PlayerAIHFSM also writes this field by reflection, using this exact name.
    /// </summary>
    [ExposeField]
    private PlayerBase player_ = null;

    private Vector2 move_vector_ = Vector2.zero;
    #endregion

    public override void InitializeState()
    {
        base.InitializeState();

        player_ = pGameObjectTransform.GetComponentInParent<PlayerBase>();
    }

    protected override void Enter(int event_code, object sender, params object[] event_parameters)
    {
        target_ = (Vector3)event_parameters[0];
        // Fixed only here, so the heading stays the same even if the player is pushed sideways.
        move_vector_ = (target_ - player_.pTransform.position).normalized;
        // May be null; Update checks before calling it.
        on_target_reached_ = (AIJobDoneDelegate)event_parameters[1];

        is_target_reached_ = false;
    }

    protected override void Update()
    {
        if (!is_target_reached_)
        {
            Vector3 remaining_vector = target_ - player_.pTransform.position;

            // Only x and y count. Example: from (0,0) to (5,0) the direction is (1,0); at (5.2,0)
            // the remaining vector is (-0.2,0) and the dot product is -0.2, which is arrival.
            // Standing exactly on the target gives 0, which is not yet arrival.
            if (move_vector_ == Vector2.zero || Vector2.Dot(remaining_vector, move_vector_) < 0.0f)
            {
                is_target_reached_ = true;
                if (on_target_reached_ != null)
                {
                    on_target_reached_();
                }

                // Zeroed so the sensed axes report no movement after arrival.
                move_vector_ = Vector2.zero;
                PushEvent((int)AIPlayerEvents.TARGET_REACHED, null, target_);
            }
        }
    }
}
