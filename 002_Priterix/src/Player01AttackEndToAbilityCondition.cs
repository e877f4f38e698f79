/*
 * Transition condition that passes only while ability input is sensed and the player's energy is
 * at least the energy component's UseStart value. If either part fails, it returns false.
 */
using ZenraRen;
using UnityEngine;
using Priterix;
using Priterix.Player;

public class Player01AttackEndToAbilityCondition : ICondition
{
    private PlayerBase player_;

    public Player01AttackEndToAbilityCondition() : base()
    {
    }

    public void Initialize(Transform game_object_transform, State source_state, State target_state)
    {
        player_ = game_object_transform.GetComponent<PlayerBase>();
    }

    public bool CheckCondition(int event_code, object sender, params object[] event_parameters)
    {
        if (this.player_.pPlayerInputsController.IsAbilityInSense && 
            this.player_.pPlayerEnergyComponent.IsPlayerEnergyGreaterOrEqualTo(this.player_.pPlayerEnergyComponent.UseStart))
        {
            return true;
        }

        return false;
    }
}
