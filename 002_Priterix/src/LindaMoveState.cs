/*
 * Linda's regular movement runs the shared move entry and then resets steady aim, so moving clears
 * any built-up steady aim.
 */
using UnityEngine;
using Priterix.Animation;
using Priterix.Player;
using Valrarel;
using Priterix;


public class LindaMoveState : PlayerMoveState
{
    public LindaMoveState() { }

    protected override void Enter(int event_code, object sender, params object[] event_parameters)
    {
        base.Enter(event_code, sender, event_parameters);

        (player_ as Priterix.Player.Linda).ResetSteadyAim();
    }
}
