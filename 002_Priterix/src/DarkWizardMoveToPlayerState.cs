/*
 * Walks the dark wizard toward its selected target for a random time, facing and pushing it along
 * the normalized target direction each update, then pushes MOVE_COMPLETE. The HFSM uses that event
 * to return to the wizard's stand state.
 */
using UnityEngine;
using ZenraRen;

public class DarkWizardMoveToPlayerState : State
{
    protected Priterix.Enemy.DarkWizard pEnemy
    {
        get;
        private set;
    }

    private float pEnteringTime
    {
        get;
        set;
    }

    private float duration_;
    private bool end_event_poshed_;

    public override void InitializeState()
    {
        base.InitializeState();

        pEnemy = pGameObjectTransform.GetComponent<Priterix.Enemy.DarkWizard>();
    }

    protected override void Enter(int event_code, object sender, params object[] event_parameters)
    {
        pEnteringTime = Time.pEnemy.pTime;
    }

    protected override void Exit(int event_code, object sender, params object[] event_parameters)
    {
        return;
    }

    protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
    {
        pEnemy.pAnimator.Play(Priterix.Enemy.EnemyAnimationStates.sMove, 0, 0f);
        // Called once per entry, before any Update reads GetMoveSpeed.
        pEnemy.StoreRandomMoveSpeedFactor();

        // Timer runs from Enter though the duration is drawn here: entered at 3.0 with 1.5,
        // MOVE_COMPLETE is pushed from time 4.5 on, every update until exit.
        duration_ = pEnemy.pMoveDurationRange.GetRandomFloat();
    }

    protected override void Update()
    {
        // Recomputed every update, so the wizard follows a moving target; a zero target vector
        // normalizes to zero and gives no movement.
        Vector2 direction_ = pEnemy.pEnemySenseComponent.GetSelectedTargetVector().normalized;

        pEnemy.pFaceDirectionComponent.SetDirection(direction_);

        pEnemy.pMovementComponent.AddSpeed(
            pEnemy.GetMoveSpeed() * direction_,
            false
            );

        if(Time.pEnemy.pTime - pEnteringTime >= duration_)
        {
            PushEvent((int)Priterix_EventsEnum.MOVE_COMPLETE);
        }
    }

    protected override void LateUpdate()
    {
        return;
    }
    
    public override void CheckNotification(object sender, params object[] notification_parameters)
    {
        return;
    }
}
