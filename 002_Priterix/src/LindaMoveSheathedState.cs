/*
 * Linda's sheathed movement runs the shared sheathed-move entry and then resets steady aim, so
 * entering this state clears any built-up steady aim.
 */
using UnityEngine;
using Priterix.Animation;
using Priterix.Player;
using Valrarel;
using Priterix;

public class LindaMoveSheathedState : PlayerMoveSheathedState
{
    public LindaMoveSheathedState() { }

    protected override void Enter(int event_code, object sender, params object[] event_parameters)
    {
        base.Enter(event_code, sender, event_parameters);

        (this.player as Priterix.Player.Linda).ResetSteadyAim();
    }

}
