/*
 * A transition condition that passes only when the player's energy covers the energy cost of the
 * target state; otherwise it tells the player there isn't enough mana.
 */
using UnityEngine;
using ZenraRen;
using Priterix.Player;

public class ResourceCondition : ICondition {
	private PlayerBase m_player;
	private IEnergyAbility target;

	public void Initialize(Transform game_object_transform, State source_state, State target_state) {
		m_player = game_object_transform.GetComponent<PlayerBase>();

		try {
			// The explicit cast throws when the target state isn't an IEnergyAbility; the catch
			// logs a warning and leaves target unset.
			target = (IEnergyAbility)target_state;
		} catch {
			Debug.LogWarning("transition from "+source_state+" to "+target_state+" use energy consumption condition but doesn't implement IEnergyConsumer");
		}
	}

	public bool CheckCondition(int event_code, object sender, params object[] event_parameters) {
		// Equal energy is enough: with 5 energy a cost of 5 passes.
		if (m_player.pPlayerEnergyComponent.IsPlayerEnergyGreaterOrEqualTo(target.GetEnergyUseAmount())) {
			return true;
		} else {
			m_player.NotEnoughMana();
			return false;
		}
	}
}
