/*
 * Initial ghost state: on entering, it turns off physical damage on the enemy's health and hides
 * its shadow. Nothing here turns either back on, and the other callbacks do nothing.
 */
using UnityEngine;

using ZenraRen;
using Priterix.Enemy;

public class GhostInitializeState : State {
    protected EnemyBase enemy;

    public GhostInitializeState()
        : base() {
    }

    public override void InitializeState() {
        base.InitializeState();

        // Cached once here; Enter relies on it, so InitializeState must run first.
        enemy = pGameObjectTransform.GetComponent<EnemyBase>();
    }

    protected override void Enter(int event_code, object sender, params object[] event_parameters) {
        enemy.pHealthComponent.SetPhysicalDamageEnabled(false);
        enemy.SetShadowEnabled(false);
    }

    protected override void Exit(int event_code, object sender, params object[] event_parameters) {
    }

    protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters) {
    }

    protected override void Update() {
    }

    protected override void LateUpdate() {
    }

    public override void CheckNotification(object sender, params object[] notification_parameters) {
    }
}
