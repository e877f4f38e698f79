/*
 * Secondary-attack cooldown check: it passes once GetDelayBetweenSecondaryAttacks has elapsed
 * since the latest secondary attack start, measured on the level clock, whereas the primary check
 * uses the player clock.
 */
using ZenraRen;
using UnityEngine;
using Priterix;
using Priterix.Animation;
using Priterix.Player;
using Priterix.Player.Input;

public class PlayerSecondaryAttackCondition : ICondition
{
	private PlayerBase player_;
	
	public void Initialize (Transform game_object_transform, State source_state, State target_state)
	{
		player_ = game_object_transform.GetComponent<PlayerBase>();
	}
	
	public bool CheckCondition (int event_code, object sender, params object[] event_parameters)
	{
		if(Time.pLevel.pTime - player_.pLatestSecondaryAttackStartTime >= player_.GetDelayBetweenSecondaryAttacks()) {
			return true;
		}
		return false;
	}
}
