/*
 * Pushes a health-exhausted event on every frame in which the boss's current health is below its
 * maximum health divided by an exposed ratio.
 */
using UnityEngine;

public class ScorpionKingPhaseOneState : ZenraRen.State {
    const int EVENT_HEALTH_EXHAUSTED = 99;

    [ZenraRen.ExposeField]
    float phase_health_ratio_;

    Priterix.Boss.ScorpionKing enemy_;
    Priterix.HealthComponent health_comp_;
    float target_health_;

    public override void InitializeState() {
        base.InitializeState();
        enemy_ = pGameObjectTransform.GetComponent<Priterix.Boss.ScorpionKing>();
    }

    protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters) {
        health_comp_ = enemy_.pHealthComponent;
        int max_health = health_comp_.GetMaxHealthValue();

        // The int maximum is divided by a float ratio, e.g. 1000 / 2 gives a threshold of 500, and
        // 1000 / 4 gives 250.
        target_health_ = max_health / phase_health_ratio_;
    }

    protected override void Update() {
        if(health_comp_.pPoint < target_health_) {
            PushEvent(EVENT_HEALTH_EXHAUSTED, null, null);
        }
    }
}
