/*
 * Chases the selected target head-on for a random time: each frame it faces the normalized target
 * vector and adds speed along it. Once the duration drawn on entry has passed, it pushes sFinished
 * a single time but keeps moving until the state is left.
 */
using UnityEngine;

using Priterix.Enemy;

using Valrarel;
using ZenraRen;

public class CompanionMoveToTargetState : State
{
    protected Priterix.Enemy.EnemyBase pEnemy { get; private set; }

    [ExposeField]
    private TimeType time_type_ = TimeType.Player;
    private float pEnteringTime { get; set; }
    private float duration_;

    private bool end_event_poshed_;

    public override void InitializeState()
    {
        base.InitializeState();

        this.pEnemy = this.pGameObjectTransform.GetComponent<Priterix.Enemy.EnemyBase>();
    }

    protected override void Enter(int event_code, object sender, params object[] event_parameters)
    {
        this.pEnteringTime = Time.pPlayer.pTime;
        // Reset on every entry so that each visit can push sFinished once.
        this.end_event_poshed_ = false;
    }

    protected override void Exit(int event_code, object sender, params object[] event_parameters)
    {
    }

    protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
    {
        this.pEnemy.pAnimator.Play(EnemyAnimationStates.sMove, 0, 0.0f);

        this.pEnemy.StoreRandomMoveSpeedFactor();
        this.duration_ = this.pEnemy.pMoveDurationRange.GetRandomFloat();
    }

    protected override void Update()
    {
        // A zero target vector normalizes to zero, so the character keeps its place while the
        // timer runs.
        Vector2 direction_vector = this.pEnemy.pEnemySenseComponent.GetSelectedTargetVector().normalized;
        this.pEnemy.pFaceDirectionComponent.SetDirection(direction_vector);
        this.pEnemy.pMovementComponent.AddSpeed(this.pEnemy.GetMoveSpeed() * direction_vector);

        float time = Time.GetTimeData(this.time_type_).pTime; // NOTICE: TimeType Player를 사용한다.
        // The flag stops the event being pushed again on every later frame while this state is
        // still active.
        if (!this.end_event_poshed_ && time - pEnteringTime >= duration_)
        {
            PushEvent(Transition.sFinished);
            this.end_event_poshed_ = true;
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
