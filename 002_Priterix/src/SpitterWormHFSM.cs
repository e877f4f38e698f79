/*
 * Builds the spitter worm's hierarchical state machine: it creates each state with the shared
 * transform and hfsm_, nests the states under a root, wires exit-code transitions, and installs
 * the root last. After the initial state the worm waits off screen, then runs a behavior subtree
 * in screen. That subtree idles while out of sense, moves toward the player once sensed, and loops
 * attack, stand or random move while in reach. Hit, redo, die and dead states sit beside behavior,
 * and EnemyReset from either top-level branch returns to the initial state.
 */
using Valrarel;
using ZenraRen;
using UnityEngine;

public class SpitterWormHFSM : HFSMComponent
{
    protected override void Initialization()
    {
#region Initialization

#region 객체 생성

        Transform t = transform;

        // hfsm_ must exist before any state is created, because every InitializeStateBasics call
        // receives it together with the shared transform t.
        hfsm_ = new HFSM(t);

        State root = new EmptyState();
        // Logging is switched off on the root only; no other state here sets pIsLogEnabled.
        root.pIsLogEnabled = false;

        root.InitializeStateBasics(t, hfsm_, (int)EnemyExitCode.Empty, "ROOT");

        // Each container calls AddParallel once and then adds all of its children at index 0, so
        // its children share that single group. The indentation below mirrors the nesting.
        root.AddParallel();

            EmptyState enemy_out_of_screen_state = new EmptyState();
            enemy_out_of_screen_state.InitializeStateBasics(t, hfsm_, (int)EnemyExitCode.EnemyOutOfScreenWait, "Wait Out of Screen");
            root.AddChild(0, enemy_out_of_screen_state, false);

            EnemyInScreenState enemy_in_screen_state = new EnemyInScreenState();
            enemy_in_screen_state.InitializeStateBasics(t, hfsm_, (int)EnemyExitCode.InScreen, "In Screen");

            enemy_in_screen_state.AddParallel();

                EmptyState behavior_state = new EmptyState();
                behavior_state.InitializeStateBasics(t, hfsm_, (int)EnemyExitCode.Behavior, "In Screen Behavior");

                behavior_state.AddParallel();

                    EnemyOutOfSenseState out_of_sense_state = new EnemyOutOfSenseState();
                    out_of_sense_state.InitializeStateBasics(t, hfsm_, (int)EnemyExitCode.OutOfSense, "Out of Sense");
                    out_of_sense_state.AddParallel();

                        EnemyStandState out_stand_state = new EnemyStandState();
                        out_stand_state.InitializeStateBasics(t, hfsm_, (int)EnemyExitCode.SpitterWormOutOfSenseStand, "Stand");
                        out_of_sense_state.AddChild(0, out_stand_state, false);
                        EnemyRandomMoveState out_random_move_state = new EnemyRandomMoveState();
                        out_random_move_state.InitializeStateBasics(t, hfsm_, (int)EnemyExitCode.SpitterWormOutOfSenseRandomMove, "Random Move");
                        out_of_sense_state.AddChild(0, out_random_move_state, true);

                    behavior_state.AddChild(0, out_of_sense_state, true);

                    EnemyInSenseState in_sense_state = new EnemyInSenseState();
                    in_sense_state.InitializeStateBasics(t, hfsm_, (int)EnemyExitCode.InSense, "In Sense");

                    in_sense_state.AddParallel();

                        EnemyMoveToPlayerState move_to_player_state = new EnemyMoveToPlayerState();
                        move_to_player_state.InitializeStateBasics(t, hfsm_, (int)EnemyExitCode.SpitterWormMoveToPlayer, "Move to player");

                    in_sense_state.AddChild(0, move_to_player_state, true);

                        EnemyInReachState in_reach_state = new EnemyInReachState();
                        in_reach_state.InitializeStateBasics(t, hfsm_, (int)EnemyExitCode.SpitterWormInReach, "In Reach");

                        in_reach_state.AddParallel();

                            SpitterWormAttackStartState spitter_attack_start_state = new SpitterWormAttackStartState();
                            spitter_attack_start_state.InitializeStateBasics(t, hfsm_, (int)EnemyExitCode.SpitterWormAttackStart, "Attack Start");

                        in_reach_state.AddChild(0, spitter_attack_start_state, true);

                            SpitterWormAttackState spitter_attack_state = new SpitterWormAttackState();
                            spitter_attack_state.InitializeStateBasics(t, hfsm_, (int)EnemyExitCode.SpitterWormAttack, "Attack");

                        in_reach_state.AddChild(0, spitter_attack_state, false);

                            SpitterWormStandState spitter_stand_state = new SpitterWormStandState();
                            spitter_stand_state.InitializeStateBasics(t, hfsm_, (int)EnemyExitCode.SpitterWormInReachStand, "Stand");

                        in_reach_state.AddChild(0, spitter_stand_state, false);

                            SpitterWormAfterAttckState spitter_after_attack_state = new SpitterWormAfterAttckState();
                            spitter_after_attack_state.InitializeStateBasics(t, hfsm_, (int)EnemyExitCode.SpitterWormAfterAttack, "After Attack");

                        in_reach_state.AddChild(0, spitter_after_attack_state, false);

                            EnemyRandomMoveState random_move_state = new EnemyRandomMoveState();
                            random_move_state.InitializeStateBasics(t, hfsm_, (int)EnemyExitCode.SpitterWormInReachRandomMove, "Random Move");

                        in_reach_state.AddChild(0, random_move_state, false);

                    in_sense_state.AddChild(0, in_reach_state, false);

                behavior_state.AddChild(0, in_sense_state, false);

            // behavior_state is the one in-screen child added with true. Redo, die, hit and dead
            // sit beside it in the same group and are reached through the transitions below.
            enemy_in_screen_state.AddChild(0, behavior_state, true);

                RedoState redo_state = new RedoState();
                redo_state.InitializeStateBasics(t, hfsm_, (int)EnemyExitCode.EnemyRedoState, "Hit Redo");

            enemy_in_screen_state.AddChild(0, redo_state, false);

                EnemyDieState die_state = new EnemyDieState();
                die_state.InitializeStateBasics(t, hfsm_, (int)EnemyExitCode.SpitterWormDie, "Die");

            enemy_in_screen_state.AddChild(0, die_state, false);

                EnemyHitState hit_state = new EnemyHitState();
                hit_state.InitializeStateBasics(t, hfsm_, (int)EnemyExitCode.SpitterWormHit, "Hit");

            enemy_in_screen_state.AddChild(0, hit_state, false);

                EnemyDeadState dead_state = new EnemyDeadState();
                dead_state.InitializeStateBasics(t, hfsm_, (int)EnemyExitCode.EnemyDead, "Dead");

            enemy_in_screen_state.AddChild(0, dead_state, false);

        root.AddChild(0, enemy_in_screen_state, false);

            EmptyState initial_state = new EmptyState();
            initial_state.InitializeStateBasics(t, hfsm_, (int)EnemyExitCode.Initial, "Initial");

        root.AddChild(0, initial_state, true);
#endregion 객체 생성

#region Add Transitions

        // Wait Out of Screen
        enemy_out_of_screen_state.AddTransition(new TransitionComponent(hfsm_, enemy_out_of_screen_state, (int)EnemyExitCode.EnemyInScreen, null, enemy_in_screen_state));
        // Out of sense, the worm alternates: random move ends with EnemyOK into stand, and stand
        // ends with EnemyOK back into random move.
        out_random_move_state.AddTransition(new TransitionComponent(hfsm_, out_random_move_state, (int)EnemyExitCode.EnemyOK, null, out_stand_state));
        out_stand_state.AddTransition(new TransitionComponent(hfsm_, out_stand_state, (int)EnemyExitCode.EnemyOK, null, out_random_move_state));
        // Sensing toggles the behavior subtree in both directions between out_of_sense_state and
        // in_sense_state.
        out_of_sense_state.AddTransition(new TransitionComponent(hfsm_, out_of_sense_state, (int)EnemyExitCode.EnemyInSense, null, in_sense_state));
        in_sense_state.AddTransition(new TransitionComponent(hfsm_, in_sense_state, (int)EnemyExitCode.EnemyOutOfSense, null, out_of_sense_state));

        // Transitions are keyed by source state, so EnemyAttack leads from attack start to attack
        // here, from attack to after attack, from hit back to behavior, and from die to dead.
        spitter_attack_start_state.AddTransition(new TransitionComponent(hfsm_, spitter_attack_start_state, (int)EnemyExitCode.EnemyAttack, null, spitter_attack_state));
        // Hit동안 Redo
        behavior_state.AddTransition(new TransitionComponent(hfsm_, behavior_state, (int)EnemyExitCode.EnemyHit, null, hit_state));
        // Trace of a hit during a hit: behavior gets EnemyHit and moves to hit_state. A second
        // EnemyHit there moves to redo_state, whose Enter pushes the same EnemyHit with its sender
        // and parameters. redo_state maps that straight back to hit_state, so the hit state is
        // entered afresh instead of dropping the second hit.
        hit_state.AddTransition(new TransitionComponent(hfsm_, hit_state, (int)EnemyExitCode.EnemyHit, null, redo_state));
        redo_state.AddTransition(new TransitionComponent(hfsm_, redo_state, (int)EnemyExitCode.EnemyHit, null, hit_state));
        // EnemyDie is wired on both hit_state and behavior_state so death can follow a hit or
        // normal behavior; redo_state has no EnemyDie transition.
        hit_state.AddTransition(new TransitionComponent(hfsm_, hit_state, (int)EnemyExitCode.EnemyDie, null, die_state));
        behavior_state.AddTransition(new TransitionComponent(hfsm_, behavior_state, (int)EnemyExitCode.EnemyDie, null, die_state));

        hit_state.AddTransition(new TransitionComponent(hfsm_, hit_state, (int)EnemyExitCode.EnemyAttack, null, behavior_state));
        // dead_state gets no outgoing transition here; the EnemyReset transition sits on its
        // parent, enemy_in_screen_state.
        die_state.AddTransition(new TransitionComponent(hfsm_, die_state, (int)EnemyExitCode.EnemyAttack, null, dead_state));

        // Moving and reach swap both ways: move_to_player ends with EnemyOK into in_reach_state,
        // and in_reach_state falls back to it on EnemyOutOfReach.
        move_to_player_state.AddTransition(new TransitionComponent(hfsm_, move_to_player_state, (int)EnemyExitCode.EnemyOK, null, in_reach_state));
        in_reach_state.AddTransition(new TransitionComponent(hfsm_, in_reach_state, (int)EnemyExitCode.EnemyOutOfReach, null, move_to_player_state));

        spitter_stand_state.AddTransition(new TransitionComponent(hfsm_, spitter_stand_state, (int)EnemyExitCode.StandDone, null, spitter_attack_start_state));

        spitter_attack_state.AddTransition(new TransitionComponent(hfsm_, spitter_attack_state, (int)EnemyExitCode.EnemyAttack, null, spitter_after_attack_state));
        // Attack cycle: attack start leads to attack and then to after attack, which branches on
        // SpitterWormStand to stand (ending with StandDone from SpitterWormStandState) or on
        // SpitterWormRandomMove to random move (ending with EnemyOK). Both paths restart at attack
        // start.
        spitter_after_attack_state.AddTransition(new TransitionComponent(hfsm_, spitter_after_attack_state, (int)EnemyExitCode.SpitterWormStand, null, spitter_stand_state));
        spitter_after_attack_state.AddTransition(new TransitionComponent(hfsm_, spitter_after_attack_state, (int)EnemyExitCode.SpitterWormRandomMove, null, random_move_state));
        random_move_state.AddTransition(new TransitionComponent(hfsm_, random_move_state, (int)EnemyExitCode.EnemyOK, null, spitter_attack_start_state));

        // Initial
        initial_state.AddTransition(new TransitionComponent(hfsm_, initial_state, (int)EnemyExitCode.Empty, null, enemy_out_of_screen_state));
        // Example: initial goes to out of screen on Empty, then to in screen on EnemyInScreen,
        // then back to initial on EnemyReset, ready to run the sequence again.
        enemy_out_of_screen_state.AddTransition(new TransitionComponent(hfsm_, enemy_out_of_screen_state, (int)EnemyExitCode.EnemyReset, null, initial_state));
        enemy_in_screen_state.AddTransition(new TransitionComponent(hfsm_, enemy_in_screen_state, (int)EnemyExitCode.EnemyReset, null, initial_state));

        // Called after the tree and all transitions exist; the root gets a null parent and group
        // index 0, the same index every AddChild call here uses.
        root.SetParentParallelIndex(null, 0);
#endregion Add Transitions

        // The root is handed to hfsm_ only at the end, once every state and transition is in
        // place.
        hfsm_.pRootState = root;
#endregion Initialization
    }
}
