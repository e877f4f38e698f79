/*
 * Builds the vomiter goblin's hierarchical state machine: it creates each state with the shared
 * transform and hfsm_, nests the states under a root, wires exit-code transitions, and installs
 * the root last. After the initial state the goblin waits off screen, then enters a main group
 * that holds the behavior subtree with die and dead beside it. Behavior idles while out of sense;
 * once sensed, it moves to the target while out of reach and loops stand, attack start and attack
 * while in reach.
 */
using ZenraRen;
using Priterix.Enemy;
using UnityEngine;

public class VomiterGoblinHFSM : ZenraRen.HFSMComponent
{
    protected override void Initialization()
    {
        #region Initialization

        #region 객체 생성

        Transform t = transform;

        // hfsm_ must exist before any state, because every InitializeStateBasics call receives it;
        // logging is then turned off on the root only.
        hfsm_ = new ZenraRen.HFSM(t);

        ZenraRen.State root = new ZenraRen.EmptyState();
        root.pIsLogEnabled = false;

        root.InitializeStateBasics(t, hfsm_, (int)EnemyExitCode.Empty, "ROOT");

        // Each container calls AddParallel once and adds all of its children at index 0, so they
        // share one group; the indentation below mirrors the nesting.
        root.AddParallel();

            var enemy_out_of_screen_state = new ZenraRen.EmptyState();
            enemy_out_of_screen_state.InitializeStateBasics(t, hfsm_, (int)EnemyExitCode.EnemyOutOfScreenWait, "Wait Out Of Screen");

        root.AddChild(0, enemy_out_of_screen_state, false);

            // enemy_main_state groups behavior, die and dead, so its single EnemyReset transition
            // covers all three.
            var enemy_main_state = new ZenraRen.EmptyState();
            enemy_main_state.InitializeStateBasics(t, hfsm_, (int)EnemyExitCode.EnemyMain, "Main");

            enemy_main_state.AddParallel();

                var enemy_in_screen_state = new EnemyInScreenState();
                // This EnemyInScreenState uses the Behavior exit code and name, and it is the main
                // group's child added with true.
                enemy_in_screen_state.InitializeStateBasics(t, hfsm_, (int)EnemyExitCode.Behavior, "Behavior");

                enemy_in_screen_state.AddParallel();

                    var enemy_out_of_sense_state = new EnemyOutOfSenseState();
                    enemy_out_of_sense_state.InitializeStateBasics(t, hfsm_, (int)EnemyExitCode.VomiterGoblinOutOfSense, "Out of Semse");

                    enemy_out_of_sense_state.AddParallel();

                        var enemy_out_of_sense_stand_state = new EnemyStandState();
                        enemy_out_of_sense_stand_state.InitializeStateBasics(t, hfsm_, (int)EnemyExitCode.EnemyOutOfSenseStand, "Stand");
                            // Random move is created here but added to the out-of-sense group
                            // after stand, which is the one added with true.
                            var enemy_out_of_sense_random_move_state = new EnemyRandomMoveState();
                            enemy_out_of_sense_random_move_state.InitializeStateBasics(t, hfsm_, (int)EnemyExitCode.EnemyOutOfSenseRandomMove, "Random Move");

                    enemy_out_of_sense_state.AddChild(0, enemy_out_of_sense_stand_state, true);

                        enemy_out_of_sense_state.AddChild(0, enemy_out_of_sense_random_move_state, false);

                    enemy_in_screen_state.AddChild(0, enemy_out_of_sense_state, true);

                        var enemy_in_sense_state = new EnemyInSenseState();
                        enemy_in_sense_state.InitializeStateBasics(t, hfsm_, (int)EnemyExitCode.VomiterGoblinInSense, "In Sense");

                        enemy_in_sense_state.AddParallel();

                            var enemy_out_of_reach_state = new EnemyOutOfReachState();
                            enemy_out_of_reach_state.InitializeStateBasics(t, hfsm_, (int)EnemyExitCode.OutOfReach, "Out of Reach");

                            enemy_out_of_reach_state.AddParallel();

                                // Out of reach holds a single child, so leaving it relies on the
                                // EnemyInReach transition on the container itself.
                                var enemy_move_to_target_state = new EnemyMoveToTargetState();
                                enemy_move_to_target_state.InitializeStateBasics(t, hfsm_, (int)EnemyExitCode.EnemyMoveToTarget, "Move to Target");

                            enemy_out_of_reach_state.AddChild(0, enemy_move_to_target_state, true);

                        enemy_in_sense_state.AddChild(0, enemy_out_of_reach_state, true);

                            var enemy_in_reach_state = new EnemyInReachState();
                            enemy_in_reach_state.InitializeStateBasics(t, hfsm_, (int)EnemyExitCode.VomiterGoblinInReach, "In Reach");

                            enemy_in_reach_state.AddParallel();

                            var enemy_in_reach_stand_state = new EnemyStandState();
                            enemy_in_reach_stand_state.InitializeStateBasics(t, hfsm_, (int)EnemyExitCode.VomiterGoblinStand, "Stand");

                                var vomiter_goblin_attack_start_state = new VomiterGoblinAttackStartState();
                                vomiter_goblin_attack_start_state.InitializeStateBasics(t, hfsm_, (int)EnemyExitCode.VomiterGoblinAttackStart, "Attack Start");

                            // Stand joins the reach group with false, and attack start is the one
                            // added with true; stand is entered after an attack via EnemyAttack.
                            enemy_in_reach_state.AddChild(0, enemy_in_reach_stand_state, false);

                            enemy_in_reach_state.AddChild(0, vomiter_goblin_attack_start_state, true);

                                var vomiter_goblin_attack_state = new VomiterGoblinAttackState();
                                vomiter_goblin_attack_state.InitializeStateBasics(t, hfsm_, (int)EnemyExitCode.VomiterGoblinAttack, "Attack");

                        enemy_in_reach_state.AddChild(0, vomiter_goblin_attack_state, false);

                        enemy_in_sense_state.AddChild(0, enemy_in_reach_state, false);

                    enemy_in_screen_state.AddChild(0, enemy_in_sense_state, false);

                enemy_main_state.AddChild(0, enemy_in_screen_state, true);

                    var enemy_die_state = new EnemyDieState();
                    enemy_die_state.InitializeStateBasics(t, hfsm_, (int)EnemyExitCode.VomiterGoblinDie, "Die");

                enemy_main_state.AddChild(0, enemy_die_state, false);

                    var enemy_dead_state = new EnemyDeadState();
                    enemy_dead_state.InitializeStateBasics(t, hfsm_, (int)EnemyExitCode.VomiterGoblinDead, "Dead");

                enemy_main_state.AddChild(0, enemy_dead_state, false);

            root.AddChild(0, enemy_main_state, false);

                var initial_state = new ZenraRen.EmptyState();
                initial_state.InitializeStateBasics(t, hfsm_, (int)EnemyExitCode.VomiterGoblinInitial, "Initial");

        root.AddChild(0, initial_state, true);
        #endregion 객체 생성

        #region Add Transitions

        // Out of sense, stand and random move hand over to each other on EnemyOK in an endless
        // loop.
        enemy_out_of_sense_stand_state.AddTransition(new TransitionComponent(hfsm_, enemy_out_of_sense_stand_state, (int)EnemyExitCode.EnemyOK, null, enemy_out_of_sense_random_move_state));
        enemy_out_of_sense_random_move_state.AddTransition(new TransitionComponent(hfsm_, enemy_out_of_sense_random_move_state, (int)EnemyExitCode.EnemyOK, null, enemy_out_of_sense_stand_state));

        // Sense and reach each toggle both ways on their containers: EnemyInSense and
        // EnemyOutOfSense swap the two children of enemy_in_screen_state, and EnemyInReach and
        // EnemyOutOfReach swap the two children of enemy_in_sense_state.
        enemy_out_of_sense_state.AddTransition(new TransitionComponent(hfsm_, enemy_out_of_sense_state, (int)EnemyExitCode.EnemyInSense, null, enemy_in_sense_state));

        enemy_in_sense_state.AddTransition(new TransitionComponent(hfsm_, enemy_in_sense_state, (int)EnemyExitCode.EnemyOutOfSense, null, enemy_out_of_sense_state));

        enemy_out_of_reach_state.AddTransition(new TransitionComponent(hfsm_, enemy_out_of_reach_state, (int)EnemyExitCode.EnemyInReach, null, enemy_in_reach_state));

        enemy_in_reach_state.AddTransition(new TransitionComponent(hfsm_, enemy_in_reach_state, (int)EnemyExitCode.EnemyOutOfReach, null, enemy_out_of_reach_state));

        // Attack loop: stand ends with EnemyOK into attack start, EnemyAttack moves attack start
        // to attack, and attack's own EnemyAttack returns to stand, so the sequence runs stand,
        // attack start, attack, stand and so on.
        enemy_in_reach_stand_state.AddTransition(new TransitionComponent(hfsm_, enemy_in_reach_stand_state, (int)EnemyExitCode.EnemyOK, null, vomiter_goblin_attack_start_state));

        vomiter_goblin_attack_start_state.AddTransition(new TransitionComponent(hfsm_, vomiter_goblin_attack_start_state, (int)EnemyExitCode.EnemyAttack, null, vomiter_goblin_attack_state));
        vomiter_goblin_attack_state.AddTransition(new TransitionComponent(hfsm_, vomiter_goblin_attack_state, (int)EnemyExitCode.EnemyAttack, null, enemy_in_reach_stand_state));

        // Coming on screen enters the main group rather than enemy_in_screen_state directly.
        enemy_out_of_screen_state.AddTransition(new TransitionComponent(hfsm_, enemy_out_of_screen_state, (int)EnemyExitCode.EnemyInScreen, null, enemy_main_state));

        // Only the behavior subtree has an EnemyDie transition; die then moves to dead on
        // EnemyAttack, and dead has no outgoing transition here.
        enemy_in_screen_state.AddTransition(new TransitionComponent(hfsm_, enemy_in_screen_state, (int)EnemyExitCode.EnemyDie, null, enemy_die_state));

        enemy_die_state.AddTransition(new TransitionComponent(hfsm_, enemy_die_state, (int)EnemyExitCode.EnemyAttack, null, enemy_dead_state));

        // Initial
        initial_state.AddTransition(new TransitionComponent(hfsm_, initial_state, (int)EnemyExitCode.Empty, null, enemy_out_of_screen_state));
        // Example: initial goes to out of screen on Empty, then to main on EnemyInScreen, then
        // back to initial on EnemyReset.
        enemy_out_of_screen_state.AddTransition(new TransitionComponent(hfsm_, enemy_out_of_screen_state, (int)EnemyExitCode.EnemyReset, null, initial_state));
        enemy_main_state.AddTransition(new TransitionComponent(hfsm_, enemy_main_state, (int)EnemyExitCode.EnemyReset, null, initial_state));

        // Called after all transitions exist; the root gets a null parent and group index 0,
        // matching every AddChild call here.
        root.SetParentParallelIndex(null, 0);
        #endregion Add Transitions

        // The root is installed only after the whole tree and all transitions are built.
        hfsm_.pRootState = root;
        #endregion Initialization
    }
}
