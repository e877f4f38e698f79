/*
 * Transition condition that passes once the target state's ability cooldown is ready. Initialize
 * casts the target state to ICooldownAbility, so the target must implement that interface.
 */
using UnityEngine;
using Priterix.Player;
using ZenraRen;

public class CooldownCondition : ICondition
{
	private PlayerBase m_player;
	ICooldownAbility target;

    public void Initialize(Transform game_object_transform, State source_state, State target_state)
    {
        m_player = game_object_transform.GetComponent<PlayerBase>();
        target = (ICooldownAbility)target_state;
    }

    public bool CheckCondition(int event_code, object sender, params object[] event_parameters)
    {
        return target.CheckAbilityCooldownIsReady();
    }
}
