/*
 * Keeps the boss standing for attack_delay_ seconds before the area attack and then raises ATTACK.
 * The timer starts in Enter, and the stand animation restarts from its first frame on first
 * update.
 */
using ZenraRen;
using Priterix.Boss;

public class ScorpionKingAOEAttackDelayState : State
{
    ScorpionKing enemy_;

    [ExposeField]
    float attack_delay_;

    /// <summary>
    /// Enemy-clock time at which this state was entered, so every entry restarts the delay.
    /// </summary>
    float pEnteringTime { get; set; }

    public override void InitializeState()
    {
        base.InitializeState();

        enemy_ = pGameObjectTransform.GetComponent<ScorpionKing>();
    }

    public override void CheckNotification(object sender, params object[] notification_parameters)
    {
    }

    protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
    {
        enemy_.pAnimator.Play(Priterix.Enemy.EnemyAnimationStates.sStand, 0, 0f);
    }

    protected override void Enter(int event_code, object sender, params object[] event_parameters)
    {
        pEnteringTime = Time.pEnemy.pTime;
    }

    protected override void Exit(int event_code, object sender, params object[] event_parameters)
    {
    }

    protected override void LateUpdate()
    {
    }

    protected override void Update()
    {
        // Once the delay has passed, ATTACK is pushed on every frame. With attack_delay_ at 1.5,
        // this starts from the 1.5 s mark.
        if (Time.pEnemy.pTime - pEnteringTime >= attack_delay_)
        {
            PushEvent((int)Priterix_EventsEnum.ANIMATION_COMPLETE, null);
        }
    }
}
