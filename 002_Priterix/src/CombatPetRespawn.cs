/*
 * State that, on entry, puts the pet at a random point near its player and plays the Respawn
 * animation. reach_distance_ is injected by the owning HFSM.
 */
using UnityEngine;
using ZenraRen;
using Valrarel.Data;
using Priterix.DivineRelic;
using Valrarel.Utilities;

public class CombatPetRespawn : State
{
    [ExposeField]
    private float reach_distance_;

    private CombatPet pet_;

    private Transform mTransform;

    public override void InitializeState()
    {
        mTransform = pGameObjectTransform;
        pet_ = pGameObjectTransform.GetComponent<CombatPet>();
        base.InitializeState();
    }

    protected override void Enter(int event_code, object sender, params object[] event_parameters)
    {
        Debug.Log("Respawn state");
        // Without a player the pet is not moved, but the animation still restarts at its current
        // spot.
        if (pet_.pPlayer != null)
        {
            // The random radius is 80% of reach_distance_: 5 gives 4. Going through Vector2 drops
            // z, so the pet lands at z = 0.
            pet_.transform.position = (Vector3)((Vector2)pet_.pPlayer.pTransform.position + RandomUtility.GetRandomPositionInCircle(reach_distance_ * 0.8f));
        }
        // Playing layer 0 from normalized time 0 restarts the clip even if it is already playing.
        pet_.pAnimator.Play("Respawn",0, 0);
    }
}
