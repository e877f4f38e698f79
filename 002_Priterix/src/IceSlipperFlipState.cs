/// <summary>
/// Plays the IceSlipper flip animation from its start and keeps physical damage enabled on the
/// health component while the state is active. Update is empty, so the state has no exit logic of
/// its own; in IceSlipperHFSM, event 11 moves it to Flip Stand and event 94 moves it to Slip.
/// </summary>
public class IceSlipperFlipState : ZenraRen.State {
    public IceSlipperFlipState() {

    }

    protected Priterix.Enemy.IceSlipper pEnemy { get; private set; }

    public override void InitializeState() {
        base.InitializeState();

        pEnemy = pGameObjectTransform.GetComponent<Priterix.Enemy.IceSlipper>();
    }

    protected override void Enter(int event_code, object sender, params object[] event_parameters) {
        pEnemy.pHealthComponent.SetPhysicalDamageEnabled(true);
    }

    protected override void Exit(int event_code, object sender, params object[] event_parameters) {
        pEnemy.pHealthComponent.SetPhysicalDamageEnabled(false);
    }

    protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters) {
        pEnemy.pAnimator.Play(Priterix.Enemy.EnemyAnimationStates.IceSlipper.sFlip, 0, 0f);
    }

    protected override void Update() {}

    protected override void LateUpdate() {}

    public override void CheckNotification(object sender, params object[] notification_parameters) {

    }
}
