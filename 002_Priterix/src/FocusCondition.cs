/*
 * A transition condition that holds while the player found on the object, cast to
 * FocusBasedPlayer, reports being in focus; any other player type leaves player_ null.
 */
using UnityEngine;
using Priterix.Player;
using ZenraRen;

public class FocusCondition : ICondition {
	private FocusBasedPlayer player_;

	public void Initialize(Transform game_object_transform, State source_state, State target_state) {
		player_ = game_object_transform.GetComponent<PlayerBase>() as FocusBasedPlayer;
	}

	public bool CheckCondition(int event_code, object sender, params object[] event_parameters) {
		return player_.isInFocus();
	}
}
