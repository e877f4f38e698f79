/*
 * Holds the skeleton in its stand animation for a random time drawn from
 * Skeleton.pWaitBeforeAttack, then pushes NT_END.
 */
using UnityEngine;

using Valrarel;
using ZenraRen;
using Valrarel.Utilities;
using Priterix.Enemy;
using Priterix.Effect;
using Priterix.Weapon;

public class SkeletonWaitBeforAttackState : State {
    Skeleton enemy_;
    float duration_;

    private float pEnteringTime { get; set; }

    public SkeletonWaitBeforAttackState() { 
    }
    public override void InitializeState()
    {
        base.InitializeState();
        enemy_ = pGameObjectTransform.GetComponent<Skeleton>();
    }
	
    public override void CheckNotification (object sender, params object[] notification_parameters)
    {
    }

    /// <summary>
    /// Stamps the entry time on the Time.pEnemy clock, the same clock Update measures against.
    /// </summary>
    protected override void Enter(int event_code, object sender, params object[] event_parameters) {
        pEnteringTime = Time.pEnemy.pTime;
    }
    protected override void Exit(int event_code, object sender, params object[] event_parameters) {
    }
    
    protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters) {

        enemy_.pAnimator.Play(EnemyAnimationStates.sStand, 0, 0.0f);

        // The wait is drawn afresh on each visit. For example, entering at 10.0 with a draw of 1.5
        // pushes NT_END from the first update at or after 11.5.
        duration_ = enemy_.pWaitBeforeAttack.GetRandomFloat();
    }

    protected override void Update() {
        // Once the wait has elapsed, the event is pushed on every update until the state is left.
        if(Time.pEnemy.pTime - pEnteringTime >= duration_) {
            PushEvent((int)Priterix_EventsEnum.ANIMATION_COMPLETE);
        }   
    }
    protected override void LateUpdate() {
    }
}
