/*
 * Holds the mummy in its stand animation for a random time drawn from Mummy.pWaitBeforeAttack,
 * then pushes event 46, which in MummyHFSM moves the machine on to Attack Start.
 */
using UnityEngine;
using ZenraRen;
using Priterix.Enemy;

public class MummyWaitBeforAttackState : State
{
    Mummy enemy_;
    private float pEnteringTime { get; set; }
    float duration_;

    public override void InitializeState()
    {
        base.InitializeState();
        enemy_ = pGameObjectTransform.GetComponent<Mummy>();
    }

    public override void CheckNotification(object sender, params object[] notification_parameters)
    {
    }

    protected override void Enter(int event_code, object sender, params object[] event_parameters)
    {
        // The entry time is taken on the enemy clock, and Update measures elapsed time from this
        // point.
        pEnteringTime = Time.pEnemy.pTime;
    }

    protected override void Exit(int event_code, object sender, params object[] event_parameters)
    {
    }

    protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)


    {
        enemy_.pAnimator.Play(EnemyAnimationStates.sStand, 0, 0f);
        // A new duration is drawn on every entry, so each pause can differ from the last.
        duration_ = enemy_.pWaitBeforeAttack.GetRandomFloat();
    }

    protected override void Update()
    {
		if ((Time.pEnemy.pTime - pEnteringTime) >= duration_)
            PushEvent(46);
    }

    protected override void LateUpdate()
    {
    }
}
