/*
 * Declares the queries a player reads input through. Move and aim axes come back in an out
 * parameter, paired with a bool. Buttons are reported as bools, and two helpers compute an aim
 * axis or a roll direction from the values passed in.
 */
using UnityEngine;
using Valrarel;

namespace Priterix.Player.Input
{
    /// <summary>
    /// AimBased is 0, so an uninitialized field of this type holds AimBased.
    /// </summary>
    public enum InputStatesEnum
    {
        AimBased = 0,
        MoveBased = 1
    }
    public interface IPlayerInputController
    {
        bool GetSensedMoveAxis(out Vector2 vec);
        bool GetSensedFaceAimAxis(PlayerBase player, out Vector2 vec);
        bool GetSensedWeaponAimAxis(PlayerBase player, out Vector2 vec);
        Vector2 GetAimAxis(Vector2 current_aim_axis, InputStatesEnum input_state, Vector2 move_axis, Vector2 sensed_aim_axis, bool can_set_aim_axis_on_move_axis);
        bool GetPrimaryAttackInputState();
        bool GetSoulSacrificeInputState();
        bool GetSecondaryAttackInputState();
        bool GetAbilityInputState();
        bool GetRollInputState();
        Vector2 GetRollDirection(bool move_in_sense, Vector2 move_direction, DirectionEnum face_direction);
        bool GetIsInteractRequested();
        bool GetIsDivineRelicRequested();
    }
}
