/*
 * Keeps the character idle by playing the stand animation, drawing a duration from
 * pStandDurationRange, and pushing sFinished once that much time has passed since entry.
 */
using UnityEngine;

using Priterix.Enemy;

using Valrarel;
using ZenraRen;

public class CompanionStandState : State
{
    protected Priterix.Enemy.EnemyBase pEnemy { get; private set; }

    [ExposeField]
    private TimeType time_type_ = TimeType.Player;
    private float pEnteringTime { get; set; }
    private float duration_;

    public override void InitializeState()
    {
        base.InitializeState();

        this.pEnemy = this.pGameObjectTransform.GetComponent<Priterix.Enemy.EnemyBase>();
    }

    protected override void Enter(int event_code, object sender, params object[] event_parameters)
    {
        // Stamped from the Player clock, while Update reads the clock chosen by time_type_, so the
        // two agree only while it is Player.
        this.pEnteringTime = Time.pPlayer.pTime;
    }

    protected override void Exit(int event_code, object sender, params object[] event_parameters)
    {
    }

    protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
    {
        this.pEnemy.pAnimator.Play(EnemyAnimationStates.sStand, 0, 0.0f);
        this.duration_ = this.pEnemy.pStandDurationRange.GetRandomFloat();
    }

    protected override void Update()
    {
        float time = Time.GetTimeData(this.time_type_).pTime; // NOTICE: TimeType Player를 사용한다.
        // The event is pushed on each Update after the deadline until the machine leaves this
        // state.
        if (time - pEnteringTime >= duration_)
        {
            PushEvent(Transition.sFinished);
            return;
        }
    }

    protected override void LateUpdate()
    {
    }
    public override void CheckNotification(object sender, params object[] notification_parameters)
    {
    }
}
