/*
 * Keeps an enemy standing for a random time drawn from pStandDurationRange, then raises MoveDone.
 * Enter records the entry time, BeforeFirstUpdate starts the stand animation and draws the
 * duration, and Update compares elapsed time with it. While StayInStand is set, the timer is
 * ignored.
 */
using UnityEngine;
using Valrarel;
using Priterix;
using Priterix.Enemy;

public class EnemyStandState : ZenraRen.State
{
    #region Cached Components

    protected EnemyBase pEnemy { get; private set; }

    #endregion
    #region Variables
    private float pEnteringTime
    {
        get;
        set;
    }

    float duration_;
    #endregion

    #region Methods

    public override void InitializeState()
    {
        base.InitializeState();

        pEnemy = pGameObjectTransform.GetComponent<EnemyBase>();
    }

    // What to do when you first enter this state
    protected override void Enter(int event_code, object sender, params object[] event_parameters)
    {
        pEnteringTime = Time.pEnemy.pTime;
    }

    // What to do when you exit this state
    protected override void Exit(int event_code, object sender, params object[] event_parameters)
    {
    }

    protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
    {
        pEnemy.pAnimator.Play(EnemyAnimationStates.sStand, 0, 0f);

        duration_ = pEnemy.pStandDurationRange.GetRandomFloat();
    }

    protected override void Update()
    {
        // Elapsed time still counts from Enter while the flag is set. For example, with entry at
        // 5, duration 3 and the flag cleared at 9, MoveDone goes out on the next Update.
        if (!pEnemy.pBehaviourSymbols.CheckSymbol(EnemyBehaviourSymbolEnum.StayInStand))
        {
            if (Time.pEnemy.pTime - pEnteringTime >= duration_)
            {
                PushEvent((int)Priterix_EventsEnum.ANIMATION_COMPLETE);
            }
        }
    }
    // Called after all global Update
    protected override void LateUpdate()
    {
    }

    // This is the notification handler, whenever someone calls PushNotificationToState
    // this will be called.
    public override void CheckNotification(object sender, params object[] notification_parameters)
    {
    }

    #endregion
}
