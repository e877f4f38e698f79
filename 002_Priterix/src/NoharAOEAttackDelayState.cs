/*
 * Pause before the Nohar area attack. It records the enemy clock time on entry and plays the stand
 * animation before its first update, then pushes ANIMATION_COMPLETE (the event its transition
 * waits for) on each update once attack_delay_ has passed.
 */
using Valrarel;
using UnityEngine;
using ZenraRen;

internal class NoharAOEAttackDelayState : State
{
    private Nohar enemy_;

    [ExposeField]
    private float attack_delay_;

    public NoharAOEAttackDelayState()
    {
    }

    private float pEnteringTime
    {
        get;
        set;
    }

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
        enemy_.pAnimator.Play(Priterix.Enemy.EnemyAnimationStates.sStand, 0, 0);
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
        // With entry at 4.0 and attack_delay_ 0.5, the event is first pushed at 4.5 and again on
        // every update until the state is left; a delay of 0 pushes it on the first update.
        if (Time.pEnemy.pTime - pEnteringTime >= attack_delay_)
        {
            PushEvent((int)Priterix_EventsEnum.ANIMATION_COMPLETE);
        }
    }
}
