/*
 * Runs the shared attack start with hits disabled and facing updated every frame, and pushes
 * sIsOutOfScreen whenever the goblin leaves the screen.
 */
using UnityEngine;

using Valrarel;
using ZenraRen;

public class ArcherGoblinAttackStartState : EnemyAttackStartState
{
    protected override bool pDisableHit { get { return true; } }
    protected override bool pSetFaceDirectionInUpdate { get { return true; } }
    
    protected override void Update()
    {
        base.Update();

        if (!this.pEnemy.IsInScreen())
        {
            PushEvent(Transition.sIsOutOfScreen);
        }
    }
}
