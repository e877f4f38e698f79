/// <summary>
/// Plays the IceSlipper flip-to-stand animation from its start and nothing more. Enter, Exit and
/// Update are empty, so unlike the flip states it leaves physical damage settings as they were;
/// IceSlipperHFSM sends it back to In Sense on event 11.
/// </summary>
public class IceSlipperFlipToStand : ZenraRen.State {
    public IceSlipperFlipToStand() {

    }

    protected Priterix.Enemy.IceSlipper pEnemy { get; private set; }

    public override void InitializeState() {
        base.InitializeState();

        pEnemy = pGameObjectTransform.GetComponent<Priterix.Enemy.IceSlipper>();
    }

    protected override void Enter(int event_code, object sender, params object[] event_parameters) {
        
    }

    protected override void Exit(int event_code, object sender, params object[] event_parameters) {

    }

    protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters) {
        pEnemy.pAnimator.Play(Priterix.Enemy.EnemyAnimationStates.IceSlipper.sFlipToStand, 0, 0f);
    }

    protected override void Update() {}

    protected override void LateUpdate() {}

    public override void CheckNotification(object sender, params object[] notification_parameters) {

    }
}
