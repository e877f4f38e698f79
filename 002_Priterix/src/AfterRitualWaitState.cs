/*
 * Idles in the stand pose for a random time after a ritual, then pushes IDLE_COMPLETE, which the
 * dark wizard HFSM routes back to Behavior.
 */
using ZenraRen;
using UnityEngine;

public class AfterRitualWaitState : State
{
    protected Priterix.Enemy.DarkWizard enemy_;
    private float duration;

    private float pEnteringTime
    {
        get;
        set;
    }

    public override void InitializeState()
    {
        base.InitializeState();

        enemy_ = pGameObjectTransform.GetComponent<Priterix.Enemy.DarkWizard>();
    }

    protected override void Enter(int event_code, object sender, params object[] event_parameters)
    {
        pEnteringTime = Time.pEnemy.pTime;

        // Drawn anew on each entry, between 0 and 2.5 seconds.
        duration = Random.Range(0f ,2.5f);
    }

    protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
    {
        enemy_.pAnimator.Play(Priterix.Enemy.EnemyAnimationStates.sStand);
    }

    protected override void Update()
    {
        // Strict comparison: entered at 5.0 with duration 1.2, the event is pushed once time
        // exceeds 6.2, and each update after until exit.
        if(Time.pEnemy.pTime > duration + pEnteringTime)
        {
            PushEvent((int)Priterix_EventsEnum.IDLE_COMPLETE,
                this, null
                );
        }
    }
}
