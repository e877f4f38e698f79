/*
 * Transition condition that holds exactly while the player's inputs controller reports
 * joystick-based input; Initialize must cache the player first.
 */
using ZenraRen;
using UnityEngine;
using Priterix.Player;

public class ControllerBasedCondition : ICondition
{
	PlayerBase m_player;

	public void Initialize(Transform game_object_transform, State source_state, State target_state)
	{
		m_player = game_object_transform.GetComponent<PlayerBase>();
	}

	public bool CheckCondition(int event_code, object sender, params object[] event_parameters)
	{
		return m_player.pPlayerInputsController.pJoystickBased;
	}
}
