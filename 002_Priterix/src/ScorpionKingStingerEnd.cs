/*
 * Plays the stinger end animation from its first frame on first update. The state pushes no events
 * of its own.
 */
using UnityEngine;
using Priterix.Enemy;

public class ScorpionKingStingerEnd : ZenraRen.State
{
    Priterix.Boss.ScorpionKing enemy_;

    public override void InitializeState() {
        base.InitializeState();

        enemy_ = pGameObjectTransform.GetComponent<Priterix.Boss.ScorpionKing>();
    }

    protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
    {
        enemy_.pAnimator.Play(Priterix.Enemy.EnemyAnimationStates.ScorpionKing.sStingerAttackEnd, 0, 0f);
    }

}
