/*
 * Adds a jump trigger to the chase state. Each entry records the time and draws a random delay
 * from the king's jump attack time range. Update pushes event 83 once that delay has passed while
 * the target is beyond the minimum jump distance but within the maximum.
 */
using ZenraRen;
using UnityEngine;
using Priterix.Enemy;
using Priterix.Utilities;

public class GoblinKingOutOfReachState : EnemyOutOfReachState
{
    private float jump_attack_time_;
    private float pEnteringTime { get; set; }

    private float min_jump_distance;
    private float max_jump_distance;

    public override void InitializeState()
    {
        base.InitializeState();
        // The limits are read once at initialization, so later changes to the king's values do not
        // reach this state.
        min_jump_distance = (pEnemy as Priterix.MiniBoss.GoblinKing).pJumpDistanceMin;
        max_jump_distance = (pEnemy as Priterix.MiniBoss.GoblinKing).pJumpDistanceMax;
    }
    protected override void Enter(int event_code, object sender, params object[] event_parameters)
    {
        pEnteringTime = Time.pEnemy.pTime;
        base.Enter(event_code, sender, event_parameters);
        jump_attack_time_ = (pEnemy as Priterix.MiniBoss.GoblinKing).pJumpAttackTime.GetRandomFloat();
    }

    protected override void Update()
    {
        base.Update();
        
        if ((Time.pEnemy.pTime - pEnteringTime >= jump_attack_time_) &&
            !pEnemy.pEnemySenseComponent.IsTargetReached(min_jump_distance) &&
            pEnemy.pEnemySenseComponent.IsTargetReached(max_jump_distance))
        {
            PushEvent(83, null);
        }
    }
}
