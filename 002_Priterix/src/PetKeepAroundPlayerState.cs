/*
 * Short repositioning step between attacks. BeforeFirstUpdate picks a random point within radius 3
 * of the player and fixes the heading toward it. Update acts only while the sense component has a
 * target. If that target is the player, it pushes event 11, which leads to Out of Sense in the
 * range HFSM. Otherwise it walks toward the point and, after 0.3 s of world time, pushes event 6
 * to return to Attack.
 */
using UnityEngine;
using ZenraRen;
using Priterix.DivineRelic;
using Priterix.LevelGeneration;
using Valrarel.Utilities;

public class PetKeepAroundPlayerState : State
{
    [ExposeField]
    private float move_speed_;

    /// <summary>
    /// Both values are fixed in code, not exposed, so the HFSM cannot tune them.
    /// </summary>
    private float attack_down_duration_ = 0.3f;
    private float reach_distance_ = 1;

    private float state_start_time_;
    private CombatPet pet_;

    private Vector3 direction_;
    private Vector3 m_targetPoint = default(Vector3);

    public override void InitializeState()
    {
        base.InitializeState();
        pet_ = pGameObjectTransform.GetComponent<CombatPet>();
    }

    protected override void Enter(int event_code, object sender, params object[] event_parameters)
    {
        state_start_time_ = Time.pWorld.pTime;
    }

    protected override void Exit(int event_code, object sender, params object[] event_parameters)
    {
    }

    protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
    {
        pet_.pAnimator.Play("Move");

        // The point is chosen once per entry around the player's position at that moment.
        m_targetPoint = pet_.pPlayer.transform.position + (Vector3)RandomUtility.GetRandomPositionInCircle(3);

        // The heading is never recomputed, so the pet keeps this direction even if the player
        // moves.
        direction_ = (m_targetPoint - pet_.transform.position).normalized;
    }

    protected override void Update()
    {
        if (pet_.pSenseComponent.pHaveTarget)
        {
            var target = pet_.pSenseComponent.pSelectedTarget;

            // Casting to object makes this a plain reference comparison, bypassing any overloaded
            // equality operator.
            if ((object)target == (object)pet_.pPlayer)
            {
                PushEvent(11, this, null);
                return;
            }


            // With the point 2.5 units away and reach 1, the pet keeps moving; once it is within 1
            // unit it stops but stays in the state.
            if ((m_targetPoint - pet_.transform.position).magnitude > reach_distance_)
            {
                pet_.pFaceDirectionComponent.SetDirection(direction_);
                
                pet_.pMovementComponent.AddSpeed(move_speed_ * direction_, false);
            }

            // After 0.3 s, event 6 is pushed on every frame until the machine leaves this state.
            if (Time.pWorld.pTime - state_start_time_ > attack_down_duration_)
            {
                PushEvent(6, this, null);
            }
        }
    }
}
