/*
 * Wind-up for the area attack. It overrides pDisableHit to true and pSetFaceDirectionInUpdate to
 * false. Each frame it also adds speed along the target vector captured on first update, scaled by
 * attack_start_move_speed.
 */
using UnityEngine;
using Priterix.Boss;

public class ScorpionKingAOEAttackStartState : EnemyAttackStartState
{
    protected override bool pDisableHit
    {
        get
        {
            return true;
        }
    }

    protected override bool pSetFaceDirectionInUpdate
    {
        get
        {
            return false;
        }
    }

    public float attack_start_move_speed = 2f;

    Vector2 player_direction;

    protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
    {
        base.BeforeFirstUpdate(event_code, sender, event_parameters);

        // Captured only once, so the slide keeps its first heading even if the target moves.
        player_direction = pEnemy.pEnemySenseComponent.GetSelectedTargetVector();
    }

    protected override void Update()
    {
        base.Update();
        pEnemy.pMovementComponent.AddSpeed(player_direction * attack_start_move_speed, false);
    }
}
