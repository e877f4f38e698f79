/*
 * Builds the archer goblin's state tree and wires its transitions. ROOT starts in Initial, which
 * leads to In Screen. Inside In Screen, the behavior subtree switches between Out of Sense, where
 * the goblin stands, and In Sense, where the attack loop runs; Hit, Hit Redo, Corpse throw, Dead
 * and Halt sit beside it as interrupts. The attack loop runs Condition, Attack Start, Attack Aim,
 * Attack Shoot Start, Attack Shoot and Behavior Choose, then goes either to Random Move or back to
 * Condition.
 */
using System;
using UnityEngine;

using Valrarel;
using ZenraRen;
using Valrarel.Utilities;

public class ArcherGoblinHFSM : HFSMComponent
{
    protected override void Initialization()
    {
        var transform = this.transform;
        // Every state gets the same transform and hfsm_ through InitializeStateBasics, so hfsm_
        // must exist before any state is created.
        this.hfsm_ = new HFSM(transform);

        var root_state = new EmptyState();
        root_state.InitializeStateBasics(transform, this.hfsm_, (int)ArcherGoblinStateCodeEnum.ROOT, "ROOT");
        // AddParallel opens slot 0, which every AddChild call below targets; each composite here
        // does this before it receives children.
        root_state.AddParallel();

        var initialize_state = new ArcherGoblinInitializeState();
        initialize_state.InitializeStateBasics(transform, this.hfsm_, (int)ArcherGoblinStateCodeEnum.Initial, "Initial");
        // The true flag goes to exactly one child per parent (Initial, In Screen Behavior, Out of
        // Sense, Stand and Condition), marking where each parent starts.
        root_state.AddChild((int)ArcherGoblinStateCodeEnum.Parallel0, initialize_state, true);

        var in_screen_state = new EnemyInScreenState();
        in_screen_state.InitializeStateBasics(transform, this.hfsm_, (int)ArcherGoblinStateCodeEnum.InScreen, "In Screen");
        in_screen_state.AddParallel();
        root_state.AddChild((int)ArcherGoblinStateCodeEnum.Parallel0, in_screen_state);

        var in_screen_behavior_state = new EmptyState();
        in_screen_behavior_state.InitializeStateBasics(transform, this.hfsm_, (int)ArcherGoblinStateCodeEnum.InScreenBehavior, "In Screen Behavior");
        in_screen_behavior_state.AddParallel();
        in_screen_state.AddChild((int)ArcherGoblinStateCodeEnum.Parallel0, in_screen_behavior_state, true);

        var out_of_sense_state = new EnemyOutOfSenseState();
        out_of_sense_state.InitializeStateBasics(transform, this.hfsm_, (int)ArcherGoblinStateCodeEnum.OutOfSense, "Out of Sense");
        out_of_sense_state.AddParallel();
        in_screen_behavior_state.AddChild((int)ArcherGoblinStateCodeEnum.Parallel0, out_of_sense_state, true);

        var stand_state = new ArcherGoblinStandState();
        stand_state.InitializeStateBasics(transform, this.hfsm_, (int)ArcherGoblinStateCodeEnum.Stand, "Stand");
        // Outside sense range the goblin only stands.
        out_of_sense_state.AddChild((int)ArcherGoblinStateCodeEnum.Parallel0, stand_state, true);

        var in_sense_state = new EnemyInSenseState();
        in_sense_state.InitializeStateBasics(transform, this.hfsm_, (int)ArcherGoblinStateCodeEnum.InSense, "In Sense");
        in_sense_state.AddParallel();
        in_screen_behavior_state.AddChild((int)ArcherGoblinStateCodeEnum.Parallel0, in_sense_state);

        var attack_start_state = new ArcherGoblinAttackStartState();
        attack_start_state.InitializeStateBasics(transform, this.hfsm_, (int)ArcherGoblinStateCodeEnum.AttackStart, "Attack Start");
        in_sense_state.AddChild((int)ArcherGoblinStateCodeEnum.Parallel0, attack_start_state);

        var attack_shoot_state = new ArcherGoblinAttackShootState();
        attack_shoot_state.InitializeStateBasics(transform, this.hfsm_, (int)ArcherGoblinStateCodeEnum.AttackShoot, "Attack Shoot");
        in_sense_state.AddChild((int)ArcherGoblinStateCodeEnum.Parallel0, attack_shoot_state);

        var attack_start_condition = new ArcherGoblinAttackStartCondition();
        // Condition is registered under the id ArcherGoblinStateCodeEnum.ConditionsEnd, and as the flagged child of In
        // Sense it is where the attack loop always begins.
        attack_start_condition.InitializeStateBasics(transform, this.hfsm_, (int)ArcherGoblinStateCodeEnum.ConditionsEnd, "Condition");
        in_sense_state.AddChild((int)ArcherGoblinStateCodeEnum.Parallel0, attack_start_condition, true);

        var attack_aim_state = new ArcherGoblinAttackAimState();
        attack_aim_state.InitializeStateBasics(transform, this.hfsm_, (int)ArcherGoblinStateCodeEnum.AttackAim, "Attack Aim");
        in_sense_state.AddChild((int)ArcherGoblinStateCodeEnum.Parallel0, attack_aim_state);


        var enemy_random_move_state = new EnemyRandomMoveState();
        enemy_random_move_state.InitializeStateBasics(transform, this.hfsm_, (int)ArcherGoblinStateCodeEnum.RandomMove, "Random Move");
        in_sense_state.AddChild((int)ArcherGoblinStateCodeEnum.Parallel0, enemy_random_move_state);

        var behavior_choose_state = new ArcherGoblinChooseBehaviorState();
        behavior_choose_state.InitializeStateBasics(transform, this.hfsm_, (int)ArcherGoblinStateCodeEnum.BehaviorChoose, "Behavior Choose");
        in_sense_state.AddChild((int)ArcherGoblinStateCodeEnum.Parallel0, behavior_choose_state);

        var attack_shoot_start_state = new ArcherGoblinShootStartState();
        attack_shoot_start_state.InitializeStateBasics(transform, this.hfsm_, (int)ArcherGoblinStateCodeEnum.AttackShootStart, "Attack Shoot Start");
        in_sense_state.AddChild((int)ArcherGoblinStateCodeEnum.Parallel0, attack_shoot_start_state);


        var hit_redo_state = new RedoState();
        hit_redo_state.InitializeStateBasics(transform, this.hfsm_, (int)ArcherGoblinStateCodeEnum.HitRedo, "Hit Redo");
        // These states are siblings of In Screen Behavior, so a transition into one leaves the
        // whole behavior subtree, including any attack in progress.
        in_screen_state.AddChild((int)ArcherGoblinStateCodeEnum.Parallel0, hit_redo_state);

        var corpse_throw_state = new EnemyCorpseThrowState();
        corpse_throw_state.InitializeStateBasics(transform, this.hfsm_, (int)ArcherGoblinStateCodeEnum.CorpseThrow, "Corpse throw");
        in_screen_state.AddChild((int)ArcherGoblinStateCodeEnum.Parallel0, corpse_throw_state);

        var hit_state = new EnemyHitState();
        hit_state.InitializeStateBasics(transform, this.hfsm_, (int)ArcherGoblinStateCodeEnum.Hit, "Hit");
        in_screen_state.AddChild((int)ArcherGoblinStateCodeEnum.Parallel0, hit_state);

        var dead_state = new EnemyDeadState();
        dead_state.InitializeStateBasics(transform, this.hfsm_, (int)ArcherGoblinStateCodeEnum.Dead, "Dead");
        in_screen_state.AddChild((int)ArcherGoblinStateCodeEnum.Parallel0, dead_state);

        var halt_state = new HaltState();
        halt_state.InitializeStateBasics(transform, this.hfsm_, (int)ArcherGoblinStateCodeEnum.Halt, "Halt State");
        in_screen_state.AddChild((int)ArcherGoblinStateCodeEnum.Parallel0, halt_state);


        // 초기화가 끝나면 적이 화면에 표시되는위치로 온 상태로 시작한다.
        initialize_state.AddTransition(new TransitionComponent(this.hfsm_, initialize_state, Transition.sInitialized, null, in_screen_state));

        // Tracking events switch between standing and the attack loop in both directions.
        out_of_sense_state.AddTransition(new TransitionComponent(this.hfsm_, out_of_sense_state, Transition.sIsTracking, null, in_sense_state));

        in_sense_state.AddTransition(new TransitionComponent(this.hfsm_, in_sense_state, Transition.sIsNotTracking, null, out_of_sense_state));

        // 히트 시작
        var hit_condition = new EnemyHitCondition();
        hit_condition.Initialize(this.transform, in_screen_behavior_state, hit_state);
        // Hooked on In Screen Behavior, so a hit can interrupt any behavior state, but only when
        // hit_condition, built from the source and target states, allows it.
        in_screen_behavior_state.AddTransition(new TransitionComponent(this.hfsm_, in_screen_behavior_state, Transition.sIsHit, null, hit_state, hit_condition));

        // Hit and Hit Redo pass sIsHit back and forth, so each new hit leaves one hit state and
        // enters the other rather than a state transitioning to itself.
        hit_state.AddTransition(new TransitionComponent(this.hfsm_, hit_state, Transition.sIsHit, null, hit_redo_state));
        hit_redo_state.AddTransition(new TransitionComponent(this.hfsm_, hit_redo_state, Transition.sIsHit, null, hit_state));
        // 히트 종료

        // 시체 던지기 시작
        hit_state.AddTransition(new TransitionComponent(this.hfsm_, hit_state, Transition.sIsCorpseThrow, null, corpse_throw_state));
        // Corpse throw can be reached from Hit, In Screen Behavior, Initial and Halt.
        in_screen_behavior_state.AddTransition(new TransitionComponent(this.hfsm_, in_screen_behavior_state, Transition.sIsCorpseThrow, null, corpse_throw_state));
        // 시체 던지기 끝

        hit_state.AddTransition(new TransitionComponent(this.hfsm_, hit_state, Transition.sAnimationEnd, null, in_screen_behavior_state));

        // sReset sends the goblin from anywhere under In Screen back to Initial, which hides the
        // bow again on entry.
        in_screen_state.AddTransition(new TransitionComponent(this.hfsm_, in_screen_state, Transition.sReset, null, initialize_state));

        // Example cycle: Condition pushes sFinished once on screen, Attack Start ends its
        // animation, Aim times out, Shoot Start and Shoot end their animations, then Behavior
        // Choose branches.
        attack_start_condition.AddTransition(new TransitionComponent(this.hfsm_, attack_start_condition, Transition.sFinished, null, attack_start_state));
        attack_start_state.AddTransition(new TransitionComponent(this.hfsm_, attack_start_state, Transition.sAnimationEnd, null, attack_aim_state));

        // Random Move returns to Condition rather than to aiming, so the on-screen check runs
        // again before the next attack.
        enemy_random_move_state.AddTransition(new TransitionComponent(this.hfsm_, enemy_random_move_state, Transition.sFinished, null, attack_start_condition));
        attack_shoot_state.AddTransition(new TransitionComponent(this.hfsm_, attack_shoot_state, Transition.sAnimationEnd, null, behavior_choose_state));
        behavior_choose_state.AddTransition(new TransitionComponent(this.hfsm_, behavior_choose_state, Transition.sSkillShot, null, enemy_random_move_state));
        behavior_choose_state.AddTransition(new TransitionComponent(this.hfsm_, behavior_choose_state, Transition.sSkillShotAvoied, null, attack_start_condition));
        // Leaving the screen while aiming drops back to Condition, which waits until the goblin is
        // visible again.
        attack_aim_state.AddTransition(new TransitionComponent(this.hfsm_, attack_aim_state, Transition.sIsOutOfScreen, null, attack_start_condition));

        initialize_state.AddTransition(new TransitionComponent(this.hfsm_, initialize_state, Transition.sIsCorpseThrow, null, corpse_throw_state));
        // sIsInScreen leads to Halt from In Screen Behavior, Hit and Initial, and Halt returns to
        // In Screen Behavior on sFinished.
        in_screen_behavior_state.AddTransition(new TransitionComponent(this.hfsm_, in_screen_behavior_state, Transition.sIsInScreen, null, halt_state));
        hit_state.AddTransition(new TransitionComponent(this.hfsm_, hit_state, Transition.sIsInScreen, null, halt_state));
        initialize_state.AddTransition(new TransitionComponent(this.hfsm_, initialize_state, Transition.sIsInScreen, null, halt_state));
        halt_state.AddTransition(new TransitionComponent(this.hfsm_, halt_state, Transition.sIsCorpseThrow, null, corpse_throw_state));
        halt_state.AddTransition(new TransitionComponent(this.hfsm_, halt_state, Transition.sFinished, null, in_screen_behavior_state));
        // Aim feeds Shoot Start, and the end of its animation starts the actual shot.
        attack_aim_state.AddTransition(new TransitionComponent(this.hfsm_, attack_aim_state, Transition.sFinished, null, attack_shoot_start_state));
        attack_shoot_start_state.AddTransition(new TransitionComponent(this.hfsm_, attack_shoot_start_state, Transition.sAnimationEnd, null, attack_shoot_state));

        // ROOT has no parent, hence null and index 0; assigning pRootState comes last, after every
        // state and transition exists.
        root_state.SetParentParallelIndex(null, 0);
        this.hfsm_.pRootState = root_state;
    }
}
