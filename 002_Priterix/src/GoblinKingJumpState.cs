/*
 * The king's jump toward its target, using the base jump state with the king's jump data. On entry
 * the landing point is set along the direction to the target, at the target distance clamped to
 * the king's jump limits. The animation switches to Jump on the tolerant finish cue and to JumpEnd
 * on landing.
 */
using UnityEngine;
using Priterix.Enemy;
using Priterix.Effect;
using Priterix.Utilities;

public class GoblinKingJumpState : EnemyJumpState
{
    private Vector2 m_targetPosition;

    protected override Priterix.JumpData jumpData { get { return (enemy as Priterix.MiniBoss.GoblinKing).jumpData; } }
    protected override Vector2 targetPosition { get { return m_targetPosition; } }

    protected override void Enter(int event_code, object sender, params object[] event_parameters)
    {
        base.Enter(event_code, sender, event_parameters);
        float distance = enemy.pEnemySenseComponent.GetSelectedTargetVector().magnitude;
        // For example, with limits 3 and 8, a target 10 units away gives a landing point 8 units
        // along that direction, and one 1 unit away gives 3, past the target.
        distance = Mathf.Clamp(distance, (enemy as Priterix.MiniBoss.GoblinKing).pJumpDistanceMin, (enemy as Priterix.MiniBoss.GoblinKing).pJumpDistanceMax);
        // If the target vector is zero, normalized returns zero and the landing point is the
        // king's own position.
        m_targetPosition = (Vector2)enemy.pTransform.position + enemy.pEnemySenseComponent.GetSelectedTargetVector().normalized * distance;
        landing_fraction_ = 0.7f;
    }
    public override void CheckNotification(object sender, params object[] notification_parameters)
    {
        base.CheckNotification(sender, notification_parameters);
        if(((int)notification_parameters[0] == (int)Priterix_NotificationsEnum.ANIMATION_FINISHED_TOLERANT))
        {
            enemy.pAnimator.Play("Jump");
        }
    }
    protected override void Landing()
    {
        base.Landing();
        enemy.pAnimator.Play("JumpEnd");
    }
}
