/*
 * The red spider's attack wind-up keeps EnemyAttackStartState's behaviour, with both flag
 * overrides returning false. Each hook calls the base first and then adds its own step.
 */
using UnityEngine;
using ZenraRen;
using Valrarel.Utilities;

public class RedSpiderAttackStartState : EnemyAttackStartState
{
    Vector2 direction_;
    float time_;

    protected override void Enter(int event_code, object sender, params object[] event_parameters)
    {
        base.Enter(event_code, sender, event_parameters);
        time_ = 0f;
    }

    protected override bool pDisableHit { get { return false; } }
    protected override bool pSetFaceDirectionInUpdate { get { return false; } }

    protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
    {
        base.BeforeFirstUpdate(event_code, sender, event_parameters);
        // The facing vector is read after the base first-update logic has run, so it reflects the
        // facing that logic leaves behind.
        direction_ = pEnemy.pFaceDirectionComponent.pDirectionVector;
    }

    protected override void Update()
    {
        base.Update();

    }
}
