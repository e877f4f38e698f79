/*
 * Holds the boss in its ray cooldown animation for a random time, then pushes STOP. Enter stamps
 * the entry time, BeforeFirstUpdate picks the duration, and Update compares the enemy-clock time
 * elapsed against it.
 */
using Valrarel;
using ZenraRen;
using Valrarel.Data;
using Priterix.Enemy;

class NoharRayAttackCoolDownState : State
{
    [ExposeField]
    private RangeValue ray_cooldown_duration_;

    private float pEnteringTime { get; set; }
    private float cool_down_;
    private Nohar enemy_;

    public NoharRayAttackCoolDownState() : base() { }

    public override void InitializeState()
    {
        base.InitializeState();
        enemy_ = pGameObjectTransform.GetComponent<Nohar>();
    }

    public override void CheckNotification(object sender, params object[] notification_parameters)
    {
    }

    protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
    {
        enemy_.pAnimator.Play(EnemyAnimationStates.Nohar.sRayCoolDown, 0, 0f);

        cool_down_ = ray_cooldown_duration_.GetRandomFloat();
    }

    protected override void Enter(int event_code, object sender, params object[] event_parameters)
    {
        pEnteringTime = Time.pEnemy.pTime;
    }

    protected override void Exit(int event_code, object sender, params object[] event_parameters)
    {
     
    }

    protected override void Update()
    {
        // With a duration of 3, STOP is pushed on the first update 3 or more seconds of enemy time
        // after Enter.
        if (Time.pEnemy.pTime - pEnteringTime >= cool_down_)
        {
            PushEvent((int)Priterix_EventsEnum.ANIMATION_COMPLETE);
        }
    }
}
