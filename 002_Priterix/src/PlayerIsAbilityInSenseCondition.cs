/*
 * Transition condition that passes while the player's input controller reports the ability input
 * as sensed. Initialize must run first to cache the PlayerBase.
 */
using UnityEngine;
using ZenraRen;
using Priterix.Player;

public class PlayerIsAbilityInSenseCondition: ZenraRen.ICondition {

	private PlayerBase player_;
	
	public void Initialize (Transform game_object_transform, State source_state, State target_state)
	{
		player_ = game_object_transform.GetComponent<PlayerBase>();
	}
	
	public bool CheckCondition (int event_code, object sender, params object[] event_parameters)
	{
		return player_.pPlayerInputsController.IsAbilityInSense;
	}
}
