/*
 * Transition condition that passes only when the player's input is not joystick-based.
 */
using UnityEngine;
using ZenraRen;
using Priterix.Player;

public class KeyboardBasedCondition : ICondition
{
    private PlayerBase m_player;

    public KeyboardBasedCondition() { }

    public void Initialize(Transform game_object_transform, State source_state, State target_state)
    {
        // The player is resolved once at initialization. The source and target states are ignored.
        m_player = game_object_transform.GetComponent<PlayerBase>();
    }

    public bool CheckCondition(int event_code, object sender, params object[] event_parameters)
    {
        return !m_player.pPlayerInputsController.pJoystickBased;
    }
}
