/*
 * Each Update measures the distance from the pet to its selected target's hit transform and pushes
 * event 12 while that distance exceeds enemy_reach_distance_. The range HFSM maps event 12 from In
 * Reach back to Follow Enemy.
 */
using UnityEngine;
using ZenraRen;
using Priterix.DivineRelic;
using Priterix.Enemy;
using Priterix.AI;

public class PetCheckEnemyReachState : State
{
    [ExposeField]
    private float enemy_reach_distance_;

    private CombatPet pet_;

    public override void InitializeState()
    {
        base.InitializeState();
        pet_ = pGameObjectTransform.GetComponent<CombatPet>();
    }

    protected override void Update()
    {
        var possition = pet_.transform.position;
        // A selected target must exist, because it is dereferenced with no check.
        var diff = Vector3.Distance(possition, pet_.pSenseComponent.pSelectedTarget.GetHitTransform().position);

        if (diff > enemy_reach_distance_)
        {
            PushEvent(12, this, null);
        }
    }
}
