/*
 * Spawns stingers at the selected target's position: one on first update, then one each time more
 * than the exposed interval of enemy time has passed. It pushes the finish event once the number
 * spawned exceeds a count drawn on entry.
 */
using UnityEngine;
using Priterix.Boss;
using Priterix;
using Priterix.Enemy;

public class ScorpionKingStingerAttack : ZenraRen.State {
    const int EVENT_FINISH = 46;

    [ZenraRen.ExposeField]
    float stinger_interval_;

    [ZenraRen.ExposeField]
    Valrarel.RangeValue stinger_attack_count_;
   
    Priterix.Boss.ScorpionKing enemy_;
    float attack_time_;
    int stinger_count_;
    int attacked_count_;

    public override void InitializeState() {
        base.InitializeState();

        enemy_ = pGameObjectTransform.GetComponent<Priterix.Boss.ScorpionKing>();
    }

    protected override void Enter(int event_code, object sender, params object[] event_parameters) {
        attacked_count_ = 0;
        stinger_count_ = stinger_attack_count_.GetRandomInt();
    }

    protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters) {
        enemy_.pAnimator.Play(Priterix.Enemy.EnemyAnimationStates.ScorpionKing.sStingerAttack, 0, 0f);
        StingerAttack();
    }

    void StingerAttack() { 
        // Stamping the time here restarts the interval after every stinger.
        attack_time_ = Time.pEnemy.pTime;

        Vector2 player_position = enemy_.pEnemySenseComponent.GetSelectedTargetVector();

        GameObject stinger = enemy_.pStinger.AcquireInstance();
        // The boss's position is added to the target vector, so the stinger lands at the target's
        // world position.
        stinger.transform.position = player_position + (Vector2)enemy_.pTransform.position;

        attacked_count_++;
    }

    protected override void Update() {
        if(Time.pEnemy.pTime - attack_time_ > stinger_interval_) {
            StingerAttack();
        }

        // The comparison is strict, so one more stinger than the drawn count is spawned, e.g. a
        // count of 3 finishes after the fourth.
        if(attacked_count_ > stinger_count_) {
            PushEvent(EVENT_FINISH);
        }
    }
}
