/*
 * Pauses an enemy in its stand animation for a random delay before an attack, then raises
 * AttackStarted. Enter stamps the entry time. BeforeFirstUpdate stores a random attack speed
 * factor and draws delay_ from attack_delay_. Update compares elapsed time with delay_.
 */
using UnityEngine;
using Valrarel;
using Priterix;
using Priterix.Enemy;

public class EnemyWaitForAttackState : ZenraRen.State
{
    /// <summary>
    /// Exposed so the range can be set on the state; it is drawn from once per entry, so each wait
    /// can differ.
    /// </summary>
    [ZenraRen.ExposeField()]
    RangeValue attack_delay_;

    #region Cached Components
    protected EnemyBase pEnemy { get; private set; }

    #endregion
    #region Variables

    private float pEnteringTime
    {
        get;
        set;
    }

    private float delay_;
    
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
        pEnemy.StoreRandomAttackSpeedFactor();

        delay_ = attack_delay_.GetRandomFloat();


        pEnemy.pAnimator.Play(EnemyAnimationStates.sStand);

    }

    protected override void Update()
    {
        float delta = 1f / pEnemy.GetAttackSpeed();

        // AttackStarted is pushed on every Update once elapsed time reaches delay_; entry at 4
        // with delay 1.5 fires from 5.5.
        if (Time.pEnemy.pTime - pEnteringTime >= delay_)
        {
            PushEvent((int)Priterix_EventsEnum.AttackStarted);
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
