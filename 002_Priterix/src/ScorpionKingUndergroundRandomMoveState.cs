/*
 * Moves the boss underground. Entry disables physical damage, hides the shadow and adds a move
 * speed modifier, and exit undoes all three. Each frame the boss either heads for a waypoint near
 * the selected target or wanders in a random unit direction. That choice is rolled again after a
 * random duration, or when a circle cast ahead hits something on the mask. The far event is pushed
 * once the total time underground has passed, and the close event whenever the target lies within
 * a random reach distance.
 */
using UnityEngine;
using Priterix.Boss;
using Priterix;
using Priterix.Character;
using Priterix.Enemy;
using Priterix.Stat;
using Priterix.AI;

public class ScorpionKingUndergroundRandomMoveState : ZenraRen.State {
    const int PLAYER_HERE_CLOSE = 101;
    const int PLAYER_HERE_FAR = 102;

    [ZenraRen.ExposeField]
    float underground_duration_;

    [ZenraRen.ExposeField]
    float follow_player_chance_;

    [ZenraRen.ExposeField]
    Valrarel.RangeValue underground_change_direction_time_;

    [ZenraRen.ExposeField]
    public Valrarel.Data.StatModifier ground_speed_modifier;

    [ZenraRen.ExposeField]
    LayerMask raycast_mask_;

    Priterix.Boss.ScorpionKing enemy_;
    
    Vector2 move_direction_;
    Vector2 player_direction_;

    float new_move_start_time_;
    float entering_time_;
    float duration_;

    bool to_player_;
    Vector2 m_targetPointDirection;
    Vector2 real_vector_to_player;
    float reach_distance_;
    
    public override void InitializeState() {
        base.InitializeState();

        enemy_ = pGameObjectTransform.GetComponent<Priterix.Boss.ScorpionKing>();
        move_direction_ = Vector2.zero;
        m_targetPointDirection = Vector2.zero;
        player_direction_ = Vector2.zero;
    }
    
    protected override void Enter(int event_code, object sender, params object[] event_parameters) {
        entering_time_ = Time.pEnemy.pTime;

        enemy_.pHealthComponent.SetPhysicalDamageEnabled(false);
        enemy_.SetShadowEnabled(false);
        to_player_ = false;

        // The same modifier instance is removed in Exit, so entries and exits must stay paired or
        // the speed stat keeps extra modifiers.
        enemy_.pStatsComponent.FindStat(StatEnum.MoveSpeed).pModification.AddModifier(ground_speed_modifier);
    }

    protected override void Exit(int event_code, object sender, params object[] event_parameters) {
        enemy_.pHealthComponent.SetPhysicalDamageEnabled(true);
        enemy_.SetShadowEnabled(true);

        to_player_ = false;
        
        enemy_.pStatsComponent.FindStat(StatEnum.MoveSpeed).pModification.RemoveModifier(ground_speed_modifier);
    }

    void ChangeMove() {
        new_move_start_time_ = Time.pEnemy.pTime;
        
        // Choosing to follow keeps the previous move_direction_, and the obstacle cast still uses
        // it.
        if(Valrarel.Utilities.RandomUtility.TryChance(follow_player_chance_)) {
            to_player_ = true;
        }
        else {
            // Components drawn in [-1,1] and then normalized give a unit direction, e.g. (0.3,
            // -0.4) becomes (0.6, -0.8). A draw near zero normalizes to zero.
            move_direction_.Set(UnityEngine.Random.Range(-1.0f, 1.0f), UnityEngine.Random.Range(-1.0f, 1.0f));
            move_direction_.Normalize();

            enemy_.pFaceDirectionComponent.SetDirection(move_direction_);
            to_player_ = false;
        }
    }

    protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters) {
        new_move_start_time_ = Time.pEnemy.pTime;
        enemy_.pAnimator.Play(Priterix.Enemy.EnemyAnimationStates.ScorpionKing.sGroundMove, 0, 0f);

        enemy_.StoreRandomMoveSpeedFactor();

        move_direction_.Set(UnityEngine.Random.Range(-1.0f, 1.0f), UnityEngine.Random.Range(-1.0f, 1.0f));
        move_direction_.Normalize();

        enemy_.pFaceDirectionComponent.SetDirection(move_direction_);

        // duration_ is drawn once per entry, so every change of direction during this stay uses
        // the same interval.
        duration_ = underground_change_direction_time_.GetRandomFloat();
        reach_distance_ = enemy_.pMinimumDistance.GetRandomFloat();
        // The waypoint offset is at most 0.3 of the reach distance, e.g. a reach of 5 gives an
        // offset no longer than 1.5.
        m_targetPointDirection = Valrarel.Utilities.RandomUtility.GetRandomPositionInCircle(reach_distance_ * 0.3f);
    }

    protected override void Update() {

        real_vector_to_player = enemy_.pEnemySenseComponent.GetSelectedTargetVector();

        if (to_player_)
        {
            Vector2 vector_to_player = enemy_.pEnemySenseComponent.GetVectorToWaypoint(enemy_.transform.position, reach_distance_, m_targetPointDirection);

            player_direction_ = vector_to_player.normalized;

            enemy_.pFaceDirectionComponent.SetDirection(player_direction_);
            enemy_.pMovementComponent.AddSpeed(enemy_.GetMoveSpeed() * player_direction_);
        }
        else {
            enemy_.pMovementComponent.AddSpeed(enemy_.GetMoveSpeed() * move_direction_);
        }

        // ChangeMove resets new_move_start_time_, so choices are rolled again every duration_
        // units of enemy time.
        if(Time.pEnemy.pTime - new_move_start_time_ >= duration_) {
            ChangeMove();
        }

        // Each event is pushed on every frame its condition holds, and both can be pushed in the
        // same frame.
        if(Time.pEnemy.pTime - entering_time_ >= underground_duration_) {
            PushEvent(PLAYER_HERE_FAR);
        }

        // Closeness is measured with the real target vector, not the waypoint vector.
        if(real_vector_to_player.sqrMagnitude <= reach_distance_ * reach_distance_) {
            PushEvent(PLAYER_HERE_CLOSE);
        }

        // ray cast to check obstacle
        RaycastHit2D hit = Physics2D.CircleCast(enemy_.pTransform.position + new Vector3(0, 0.8f), 0.8f, move_direction_, 1.5f, raycast_mask_);
        // The cast starts 0.8 units above the boss, has a radius of 0.8 and runs 1.5 units along
        // move_direction_. Any hit on raycast_mask_ rolls a new move.
        if (hit)
        {
            ChangeMove();
        }
    }

    protected override void LateUpdate() { }
}
