/*
 * Builds the skeleton enemy's hierarchical state machine in Initialization and, whenever the
 * machine raises OnBeforeSettingHFSMState, copies inspector values into the Attack Start and
 * Attack states by reflection. Initialization creates each state, nests it with AddChild and wires
 * AddTransition edges on event codes. Only then does it assign pRootState and subscribe the
 * handler, which reads the state fields Initialization has just filled. While the player is
 * sensed, control cycles through Move To Player, Wait for Attack, Attack Start, Attack and
 * Cooldown, then back to Move To Player. Hit, Hit Redo, Corpse Throw, Dead and Halt sit under Main
 * beside Behavior.
 */
using UnityEngine;
using System;
using System.Reflection;

using Valrarel;
using ZenraRen;
using Valrarel.Utilities;
using Valrarel.Data;
using Priterix.Enemy;
using Priterix;
using Priterix.Weapon;
using Priterix.Effect;


/// <summary>
/// This class does not use the serialized fields below itself; hfsm_OnBeforeSettingHFSMState writes
/// each one into a private field of a state object.
/// </summary>
public class SkeletonHFSM : HFSMComponent
{
    /// <summary>
    /// Ends up in the move_curve_ field of the Attack Start state.
    /// </summary>
    [SerializeField]
    AnimationCurve AttackStart_move_curve_;

    /// <summary>
    /// Attack_pMeleeWeapon, Attack_pDisableHit, Attack_pMoveStartSpeed and
    /// Attack_pMoveStopAcceleration go into the Attack state's pMeleeWeapon, pDisableHit,
    /// pMoveStartSpeed and pMoveStopAcceleration. The target names come from the string literals in
    /// the handler, not from these field names.
    /// </summary>
    [SerializeField]
    CircleWeaponComponent Attack_pMeleeWeapon;

    [SerializeField]
    bool Attack_pDisableHit;

    [SerializeField]
    float Attack_pMoveStartSpeed;

    [SerializeField]
    float Attack_pMoveStopAcceleration;
    /// <summary>
    /// Attack_Start_437, Attack_438 and Corpse_Throw_562 are fields rather than locals, so the
    /// handler can still reach these state objects after Initialization has returned.
    /// </summary>
    SkeletonAttackStartState Attack_Start_437;

    EnemyAttackMeleeState Attack_438;

    EnemyCorpseThrowState Corpse_Throw_562;

    /// <summary>
    /// Builds a new HFSM bound to this transform each time it runs. Every parent state is created
    /// before AddChild links a child to it, and every state exists before any AddTransition names
    /// it.
    /// </summary>
    protected override void Initialization()
    {
        Transform l_transform = transform;
        hfsm_ = new HFSM(l_transform);

        EmptyState ROOT_434 = new EmptyState();
        ROOT_434.InitializeStateBasics(l_transform, hfsm_, -1, "ROOT");
        ROOT_434.AddParallel();

        EmptyState EmptyState_223 = new EmptyState();
        EmptyState_223.InitializeStateBasics(l_transform, hfsm_, 224, "Wait Out of Screen");

        // The bool given to AddChild is true for exactly one child of each parent; under ROOT that
        // child is Initial, which is added last.
        ROOT_434.AddChild(0, EmptyState_223, false);

        EnemyInScreenState EnemyInScreenState_339 = new EnemyInScreenState();
        EnemyInScreenState_339.InitializeStateBasics(l_transform, hfsm_, 340, "Main");
        EnemyInScreenState_339.AddParallel();

        ROOT_434.AddChild(0, EnemyInScreenState_339, false);

        // Behavior is the source of the transitions into Hit, Corpse Throw and Halt, so those
        // exits are declared once, above both Out of Sense and In Sense.
        EmptyState EmptyState_534 = new EmptyState();
        EmptyState_534.InitializeStateBasics(l_transform, hfsm_, 535, "Behavior");
        EmptyState_534.AddParallel();

        EnemyInScreenState_339.AddChild(0, EmptyState_534, true);

        EnemyOutOfSenseState EnemyOutOfSenseState_427 = new EnemyOutOfSenseState();
        EnemyOutOfSenseState_427.InitializeStateBasics(l_transform, hfsm_, 428, "Out of Sense");
        EnemyOutOfSenseState_427.AddParallel();

        EmptyState_534.AddChild(0, EnemyOutOfSenseState_427, true);

        // Stand and Random Move are the two children of Out of Sense, and they swap with each
        // other on event 46.
        EnemyStandState EnemyStandState_429 = new EnemyStandState();
        EnemyStandState_429.InitializeStateBasics(l_transform, hfsm_, 430, "Stand");

        EnemyOutOfSenseState_427.AddChild(0, EnemyStandState_429, false);

        EnemyRandomMoveState EnemyRandomMoveState_430 = new EnemyRandomMoveState();
        EnemyRandomMoveState_430.InitializeStateBasics(l_transform, hfsm_, 431, "Random Move");

        EnemyOutOfSenseState_427.AddChild(0, EnemyRandomMoveState_430, true);

        EnemyInSenseState EnemyInSenseState_428 = new EnemyInSenseState();
        EnemyInSenseState_428.InitializeStateBasics(l_transform, hfsm_, 429, "In Sense");
        EnemyInSenseState_428.AddParallel();

        EmptyState_534.AddChild(0, EnemyInSenseState_428, false);

        Attack_Start_437 = new SkeletonAttackStartState();
        Attack_Start_437.InitializeStateBasics(l_transform, hfsm_, 437, "Attack Start");

        EnemyInSenseState_428.AddChild(0, Attack_Start_437, false);

        Attack_438 = new EnemyAttackMeleeState();
        Attack_438.InitializeStateBasics(l_transform, hfsm_, 438, "Attack");

        EnemyInSenseState_428.AddChild(0, Attack_438, false);

        // Move To Player is the child of In Sense added with true, and Cooldown's transition on 46
        // leads back to it.
        EnemyMoveToPlayerSideState EnemyMoveToPlayerSideState_661 = new EnemyMoveToPlayerSideState();
        EnemyMoveToPlayerSideState_661.InitializeStateBasics(l_transform, hfsm_, 662, "Move To Player");

        EnemyInSenseState_428.AddChild(0, EnemyMoveToPlayerSideState_661, true);

        SkeletonCooldownState SkeletonCooldownState_1117 = new SkeletonCooldownState();
        SkeletonCooldownState_1117.InitializeStateBasics(l_transform, hfsm_, 1118, "Cooldown");

        EnemyInSenseState_428.AddChild(0, SkeletonCooldownState_1117, false);

        SkeletonWaitBeforAttackState SkeletonWaitBeforAttackState_1118 = new SkeletonWaitBeforAttackState();
        SkeletonWaitBeforAttackState_1118.InitializeStateBasics(l_transform, hfsm_, 1119, "Wait for Attack");

        EnemyInSenseState_428.AddChild(0, SkeletonWaitBeforAttackState_1118, false);

        EnemyHitState EnemyHitState_535 = new EnemyHitState();
        EnemyHitState_535.InitializeStateBasics(l_transform, hfsm_, 536, "Hit");

        EnemyInScreenState_339.AddChild(0, EnemyHitState_535, false);

        Corpse_Throw_562 = new EnemyCorpseThrowState();
        Corpse_Throw_562.InitializeStateBasics(l_transform, hfsm_, 562, "Corpse Throw");

        EnemyInScreenState_339.AddChild(0, Corpse_Throw_562, false);

        RedoState RedoState_543 = new RedoState();
        RedoState_543.InitializeStateBasics(l_transform, hfsm_, 563, "Hit Redo");

        EnemyInScreenState_339.AddChild(0, RedoState_543, false);

        EnemyDeadState EnemyDeadState_654 = new EnemyDeadState();
        EnemyDeadState_654.InitializeStateBasics(l_transform, hfsm_, 655, "Dead");

        EnemyInScreenState_339.AddChild(0, EnemyDeadState_654, false);

        HaltState HaltState_1220 = new HaltState();
        HaltState_1220.InitializeStateBasics(l_transform, hfsm_, 1221, "Halt State");

        EnemyInScreenState_339.AddChild(0, HaltState_1220, false);

        // Initial leads to Wait Out of Screen on -1, and event 75 from either Wait Out of Screen
        // or Main returns to Initial, so that sequence can start over.
        EmptyState EmptyState_1074 = new EmptyState();
        EmptyState_1074.InitializeStateBasics(l_transform, hfsm_, 1075, "Initial");

        ROOT_434.AddChild(0, EmptyState_1074, true);
        // Several states use code 46. Each transition is attached to its own source state, so the
        // target reached on 46 depends on the state it was added to.
        EnemyStandState_429.AddTransition(new TransitionComponent(
            hfsm_,
            EnemyStandState_429,
            46,
            null,
            EnemyRandomMoveState_430));
        EnemyRandomMoveState_430.AddTransition(new TransitionComponent(
            hfsm_,
            EnemyRandomMoveState_430,
            46,
            null,
            EnemyStandState_429));
        // Events 35 and 36 move between Out of Sense and In Sense; each transition is added to the
        // state it leaves.
        EnemyOutOfSenseState_427.AddTransition(new TransitionComponent(
            hfsm_,
            EnemyOutOfSenseState_427,
            35,
            null,
            EnemyInSenseState_428));
        EnemyInSenseState_428.AddTransition(new TransitionComponent(
            hfsm_,
            EnemyInSenseState_428,
            36,
            null,
            EnemyOutOfSenseState_427));
        EmptyState_223.AddTransition(new TransitionComponent(
            hfsm_,
            EmptyState_223,
            33,
            null,
            EnemyInScreenState_339));

        // This is the only transition in this machine built with a condition array. An
        // EnemyHitCondition, initialized with Behavior as source and Hit as target, is passed
        // along with event 94.
        var EmptyState_534_EnemyHitState_535_TRANSITION_0_CONDITIONS = new ICondition[1];
        EmptyState_534_EnemyHitState_535_TRANSITION_0_CONDITIONS[0] = new EnemyHitCondition();
        EmptyState_534_EnemyHitState_535_TRANSITION_0_CONDITIONS[0].Initialize(l_transform, EmptyState_534, EnemyHitState_535);
        EmptyState_534.AddTransition(new TransitionComponent(
            hfsm_,
            EmptyState_534,
            94,
            null,
            EnemyHitState_535,
            EmptyState_534_EnemyHitState_535_TRANSITION_0_CONDITIONS));
        EnemyHitState_535.AddTransition(new TransitionComponent(
            hfsm_,
            EnemyHitState_535,
            11,
            null,
            EmptyState_534));
        EmptyState_534.AddTransition(new TransitionComponent(
            hfsm_,
            EmptyState_534,
            17,
            null,
            Corpse_Throw_562));
        EnemyHitState_535.AddTransition(new TransitionComponent(
            hfsm_,
            EnemyHitState_535,
            17,
            null,
            Corpse_Throw_562));
        // Another 94 while in Hit goes to Hit Redo, and a 94 there goes back to Hit, so a run of
        // 94s alternates between the two without EnemyHitCondition.
        EnemyHitState_535.AddTransition(new TransitionComponent(
            hfsm_,
            EnemyHitState_535,
            94,
            null,
            RedoState_543));
        RedoState_543.AddTransition(new TransitionComponent(
            hfsm_,
            RedoState_543,
            94,
            null,
            EnemyHitState_535));
        // Attack Start moves to Attack on 11, and Attack moves on to Cooldown on the same code.
        Attack_Start_437.AddTransition(new TransitionComponent(
            hfsm_,
            Attack_Start_437,
            11,
            null,
            Attack_438));
        EmptyState_1074.AddTransition(new TransitionComponent(
            hfsm_,
            EmptyState_1074,
            -1,
            null,
            EmptyState_223));
        EmptyState_223.AddTransition(new TransitionComponent(
            hfsm_,
            EmptyState_223,
            75,
            null,
            EmptyState_1074));
        EnemyInScreenState_339.AddTransition(new TransitionComponent(
            hfsm_,
            EnemyInScreenState_339,
            75,
            null,
            EmptyState_1074));
        Attack_438.AddTransition(new TransitionComponent(
            hfsm_,
            Attack_438,
            11,
            null,
            SkeletonCooldownState_1117));
        // Cooldown to Move To Player, Move To Player to Wait for Attack, and Wait for Attack to
        // Attack Start all use 46. Together with the two 11 edges, they close the attack cycle.
        SkeletonCooldownState_1117.AddTransition(new TransitionComponent(
            hfsm_,
            SkeletonCooldownState_1117,
            46,
            null,
            EnemyMoveToPlayerSideState_661));
        EnemyMoveToPlayerSideState_661.AddTransition(new TransitionComponent(
            hfsm_,
            EnemyMoveToPlayerSideState_661,
            46,
            null,
            SkeletonWaitBeforAttackState_1118));
        SkeletonWaitBeforAttackState_1118.AddTransition(new TransitionComponent(
            hfsm_,
            SkeletonWaitBeforAttackState_1118,
            46,
            null,
            Attack_Start_437));
        // Corpse Throw is reached on 17 from Wait Out of Screen, Behavior, Hit and Halt.
        EmptyState_223.AddTransition(new TransitionComponent(
            hfsm_,
            EmptyState_223,
            17,
            null,
            Corpse_Throw_562));
        // Event 132 enters Halt from Wait Out of Screen, Hit and Behavior; Halt leaves to Behavior
        // on 46 or to Corpse Throw on 17.
        EmptyState_223.AddTransition(new TransitionComponent(
            hfsm_,
            EmptyState_223,
            132,
            null,
            HaltState_1220));
        EnemyHitState_535.AddTransition(new TransitionComponent(
            hfsm_,
            EnemyHitState_535,
            132,
            null,
            HaltState_1220));
        EmptyState_534.AddTransition(new TransitionComponent(
            hfsm_,
            EmptyState_534,
            132,
            null,
            HaltState_1220));
        HaltState_1220.AddTransition(new TransitionComponent(
            hfsm_,
            HaltState_1220,
            17,
            null,
            Corpse_Throw_562));
        HaltState_1220.AddTransition(new TransitionComponent(
            hfsm_,
            HaltState_1220,
            46,
            null,
            EmptyState_534));

        // ROOT gets null as its parent, and pRootState is set only after every state and
        // transition above exists.
        ROOT_434.SetParentParallelIndex(null, 0);
        hfsm_.pRootState = ROOT_434;
        hfsm_.OnBeforeSettingHFSMState += hfsm_OnBeforeSettingHFSMState;
    }

    /// <summary>
    /// Looks up each target field by its string name with ReflectionUtility.GetField, then writes
    /// the inspector value with FieldInfo.SetValue. The strings must equal the field names declared
    /// in the state classes, so renaming a field there means changing the matching string here. The
    /// handler runs every time the machine raises the event and writes the same values again each
    /// time.
    /// </summary>
    private void hfsm_OnBeforeSettingHFSMState(HFSM hfsm)
    {
        System.Type Attack_Start_437_type = Attack_Start_437.GetType();
        FieldInfo Attack_Start_437_FieldInfo_move_curve_ = ReflectionUtility.GetField(Attack_Start_437_type, "move_curve_");
        Attack_Start_437_FieldInfo_move_curve_.SetValue(Attack_Start_437, AttackStart_move_curve_);

        System.Type Attack_438_type = Attack_438.GetType();
        FieldInfo Attack_438_FieldInfo_pMeleeWeapon = ReflectionUtility.GetField(Attack_438_type, "pMeleeWeapon");
        Attack_438_FieldInfo_pMeleeWeapon.SetValue(Attack_438, Attack_pMeleeWeapon);
        FieldInfo Attack_438_FieldInfo_pDisableHit = ReflectionUtility.GetField(Attack_438_type, "pDisableHit");
        Attack_438_FieldInfo_pDisableHit.SetValue(Attack_438, Attack_pDisableHit);
        FieldInfo Attack_438_FieldInfo_pMoveStartSpeed = ReflectionUtility.GetField(Attack_438_type, "pMoveStartSpeed");
        Attack_438_FieldInfo_pMoveStartSpeed.SetValue(Attack_438, Attack_pMoveStartSpeed);
        FieldInfo Attack_438_FieldInfo_pMoveStopAcceleration = ReflectionUtility.GetField(Attack_438_type, "pMoveStopAcceleration");
        Attack_438_FieldInfo_pMoveStopAcceleration.SetValue(Attack_438, Attack_pMoveStopAcceleration);

        System.Type Corpse_Throw_562_type = Corpse_Throw_562.GetType();
    }
}
