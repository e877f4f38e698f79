/// <summary>
/// Holds the IceSlipper in its flip-stand pose for a random time. Enter stamps Time.pEnemy.pTime
/// and enables physical damage, BeforeFirstUpdate plays the sFlipStand animation and draws
/// duration_ from pStandDurationRange, and Update pushes event 46 once that much time has passed.
/// Exit disables physical damage again.
/// </summary>
public class IceSlipperFlipStandState : ZenraRen.State {
    private float duration_;
    public IceSlipperFlipStandState() {

    }

    protected Priterix.Enemy.IceSlipper pEnemy { get; private set; }

    private float pEnteringTime { get; set; }

    public override void InitializeState() {
        base.InitializeState();

        pEnemy = pGameObjectTransform.GetComponent<Priterix.Enemy.IceSlipper>();
    }

    protected override void Enter(int event_code, object sender, params object[] event_parameters) {
        pEnteringTime = Time.pEnemy.pTime;

        pEnemy.pHealthComponent.SetPhysicalDamageEnabled(true);
    }

    protected override void Exit(int event_code, object sender, params object[] event_parameters) {
        pEnemy.pHealthComponent.SetPhysicalDamageEnabled(false);
    }

    protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters) {
        pEnemy.pAnimator.Play(Priterix.Enemy.EnemyAnimationStates.IceSlipper.sFlipStand, 0, 0f);

        duration_ = pEnemy.pStandDurationRange.GetRandomFloat();
    }

    protected override void Update() {
        // E.g. entered at 3.0 with duration_ 1.5, event 46 is pushed on each Update from 4.5 on
        // until the state is left.
        if ((Time.pEnemy.pTime - pEnteringTime) >= duration_) {
            PushEvent(46);
        }
    }

    protected override void LateUpdate() {}

    public override void CheckNotification(object sender, params object[] notification_parameters) {

    }
}
