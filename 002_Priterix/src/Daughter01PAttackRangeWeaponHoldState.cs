/*
 * Weapon state used while the primary attack is held. It only resolves the Linda component at
 * initialization, and every lifecycle hook is empty, so entering it only ends the previous state.
 */
using UnityEngine;
using Priterix;
using Priterix.Animation;


public class Daughter01PAttackRangeWeaponHoldState : ZenraRen.State
{
    [ZenraRen.ExposeField]
    private DirectionalAnimationComponent weapon_animator_;

    private Priterix.Player.Linda m_player;

    public Daughter01PAttackRangeWeaponHoldState() : base() { }

    public override void InitializeState()
    {
        base.InitializeState();
        // GetComponent returns null if the object has no Linda component.
        m_player = pGameObjectTransform.GetComponent<Priterix.Player.Linda>();
    }

    protected override void Enter(int event_code, object sender, params object[] event_parameters) { }

    protected override void Exit(int event_code, object sender, params object[] event_parameters) { }

    protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
    {
    }

    protected override void Update() { }

    protected override void LateUpdate() { }

    public override void CheckNotification(object sender, params object[] notification_parameters) { }
}
