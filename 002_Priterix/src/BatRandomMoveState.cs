/*
 * Makes the bat either drift in random directions or leave at once, by pushing ECode46. BatHFSM
 * uses that event to move on to circling the player or to Move To Target. On the first update,
 * behavior_choose_ decides which of the two happens. While drifting, a new direction is picked
 * every move_around_duration_, and the state always ends after random_move_time_, a value between
 * 1 and 2.
 */
using UnityEngine;

using System;
using Valrarel;
using Priterix.Enemy;
using Priterix.Weapon;

public class BatRandomMoveState : ZenraRen.State
{
    private Priterix.Enemy.Bat enemy_;

    private UnityEngine.Vector2 random_direction_; // 이동 방향

    private float move_time_;

    private float move_around_speed_; // 상태 동안 이동 속도

    private float move_around_duration_; // 상태 동안 이동 시간

    private float behavior_choose_; // 이 상태가 수행할 행동을 고르는 변수

    private float random_move_time_; //  상태 동안 진행할 움직임 시간

    public BatRandomMoveState() {}

    private float pEnteringTime { get; set; }

    #region Event functions

    public override void InitializeState()
    {
        base.InitializeState();
        enemy_ = this.pGameObjectTransform.GetComponent<Priterix.Enemy.Bat>();
        // random_direction_ is zeroed only here, not in Enter, so a later visit keeps the previous
        // direction until ChangeMove fires. move_time_ likewise carries over between visits.
        random_direction_ = UnityEngine.Vector2.zero;
    }

    protected override void Enter(int event_code, object sender, params object[] event_parameters)
    {
        pEnteringTime = Time.pEnemy.pTime;
    }

    protected override void Exit(int event_code, object sender, params object[] event_parameters)
    {
    }


    /// <summary>
    /// 랜덤하게 무작위 위치로 이동한다.
    /// </summary>
    private void ChangeMove()
    {
        // Each axis is drawn from -1 to 1 without normalizing, so speed grows with the vector's
        // length. For example, (1, 1) moves about 1.41 times move_around_speed_, while (0.1, 0)
        // barely moves.
        random_direction_.Set(UnityEngine.Random.Range(-1.0f, 1.0f), UnityEngine.Random.Range(-1.0f, 1.0f));
        move_time_ = Time.pEnemy.pTime;
        enemy_.pFaceDirectionComponent.SetDirection(random_direction_);
    }

    protected override void BeforeFirstUpdate(int event_code, System.Object sender, params System.Object[] event_parameters)
    {
        enemy_.pAnimator.Play(Priterix.Enemy.EnemyAnimationStates.sMove, 0, 0.0f);
        move_around_speed_ = enemy_.GetMoveSpeed();
        move_around_duration_ = enemy_.pMoveDurationRange.GetRandomFloat();
        behavior_choose_ = UnityEngine.Random.Range(0.0f, 1.0f);
        // Caps the whole visit. Update pushes ECode46 once more than this much time has passed
        // since Enter, whichever branch was chosen.
        random_move_time_ = UnityEngine.Random.Range(1.0f, 2.0f);
    }

    protected override void Update()
    {
        if (behavior_choose_ >= 0.5f)
        {
            enemy_.pMovementComponent.AddSpeed(move_around_speed_ * random_direction_);
            // ChangeMove resets move_time_, so the direction is re-rolled every
            // move_around_duration_.
            if (Time.pEnemy.pTime - move_time_ >= move_around_duration_)
            {
                ChangeMove();
            }
        }
        else
        {
            // Below 0.5 the bat does not move, and ECode46 is pushed on every update.
            PushEvent((int)Valrarel.EventCode.ECode46);
        }

        if (Time.pEnemy.pTime - pEnteringTime > random_move_time_)
        {
            PushEvent((int)Valrarel.EventCode.ECode46);
        }
    }

    protected override void LateUpdate()
    {
    }

    public override void CheckNotification(System.Object sender, params System.Object[] notification_parameters)
    {
    }

    #endregion
}
