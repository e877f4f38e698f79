/*
 * Idle behaviour that, after the base update, pushes event 3 on every frame the pet is farther
 * than return_distance_ from its player; in the range HFSM, 3 moves Idle to Follow Player.
 */
using Priterix.DivineRelic;
using UnityEngine;
using ZenraRen;

public class PetCheckFollowDistanceState : CombatPetIdleState
{

    [ExposeField]
    private float return_distance_;

    protected override void Update()
    {
        base.Update();

        var diff = Vector3.Distance(pet_.transform.position, pet_.pPlayer.pTransform.position);
        if (diff > return_distance_)
        {
            PushEvent(3, this, null);
        }
    }
}
