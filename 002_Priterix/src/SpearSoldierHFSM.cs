/*
 * Builds the spear enemy's state machine with the same outer layout as the skeleton's: Wait Out of
 * Screen, Main and Initial sit under ROOT, with Hit, Hit Redo, Dead, Corpse Throw and Halt beside
 * Behavior under Main. Inside In Sense, Out of Reach holds Behavior Choose, Shoot and Move to
 * Traget. A throw runs through Range Attack Start and Range Attack, and event 39 starts the melee
 * path through Attack Start and Attack. Both paths return to Out of Reach on 11. Once the wiring
 * is done, a handler copies inspector values into Attack and the two range states by reflection.
 */
using UnityEngine;
using System;
using System.Reflection;

using Valrarel;
using ZenraRen;
using Valrarel.Utilities;
using Valrarel.Data;
using Priterix.Enemy;
using Priterix.Weapon;
using Priterix.Effect;


/// <summary>
/// Within this class, only hfsm_OnBeforeSettingHFSMState reads the serialized fields. It writes
/// them into private fields of the Attack, Range Attack Start and Range Attack states.
/// </summary>
public class SpearSoldierHFSM : HFSMComponent
{
    /// <summary>
    /// The four Attack_p fields go into the Attack state's pMeleeWeapon, pDisableHit,
    /// pMoveStartSpeed and pMoveStopAcceleration, which are named by the strings in the handler.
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
    /// The same Animator is written into both Range Attack Start and Range Attack.
    /// </summary>
    [SerializeField]
    Animator weapon_animator_;

    /// <summary>
    /// Written into Range Attack Start's field RangeAttackHitCancelModifer.
    /// </summary>
    [SerializeField]
    StatModifier Range_Attack_Start_RangeAttackHitCancelModifer;
    /// <summary>
    /// Attack_438 and the two range states are fields so the handler can reach them after
    /// Initialization returns; the other states stay locals.
    /// </summary>
    SpearSoldierAttackState Attack_438;

    SpearSoldierRangeAttackStart Range_Attack_Start_1099;

    SpearSoldierRangeAttack Range_Attack_1100;

    /// <summary>
    /// Creates a new HFSM on this transform, builds the state tree parent first, wires the
    /// transitions, then sets the root and subscribes the handler. The order matters because
    /// AddChild and AddTransition need the states already created.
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

        // The bool given to AddChild is true for exactly one child per parent, for example Initial
        // under ROOT and Out of Reach under In Sense.
        ROOT_434.AddChild(0, EmptyState_223, false);

        EnemyInScreenState EnemyInScreenState_339 = new EnemyInScreenState();
        EnemyInScreenState_339.InitializeStateBasics(l_transform, hfsm_, 340, "Main");
        EnemyInScreenState_339.AddParallel();

        ROOT_434.AddChild(0, EnemyInScreenState_339, false);

        EmptyState EmptyState_534 = new EmptyState();
        EmptyState_534.InitializeStateBasics(l_transform, hfsm_, 535, "Behavior");
        EmptyState_534.AddParallel();

        // Behavior is the source of the transitions into Hit, Corpse Throw and Halt, declared once
        // for both Out of Sense and In Sense.
        EnemyInScreenState_339.AddChild(0, EmptyState_534, true);

        EnemyOutOfSenseState EnemyOutOfSenseState_427 = new EnemyOutOfSenseState();
        EnemyOutOfSenseState_427.InitializeStateBasics(l_transform, hfsm_, 428, "Out of Sense");
        EnemyOutOfSenseState_427.AddParallel();

        EmptyState_534.AddChild(0, EnemyOutOfSenseState_427, true);

        // Stand and Random Move swap on event 46, exactly as in the skeleton.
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

        // The spear variant of Attack Start returns true for pDisableHit. It is held in a local,
        // and the handler sets nothing on it.
        SpearSoldierAttackStartState EnemyAttackStartState_436 = new SpearSoldierAttackStartState();
        EnemyAttackStartState_436.InitializeStateBasics(l_transform, hfsm_, 437, "Attack Start");

        EnemyInSenseState_428.AddChild(0, EnemyAttackStartState_436, false);

        Attack_438 = new SpearSoldierAttackState();
        Attack_438.InitializeStateBasics(l_transform, hfsm_, 438, "Attack");

        EnemyInSenseState_428.AddChild(0, Attack_438, false);

        // Out of Reach is the In Sense child added with true and is the parent of the choose,
        // shoot and walk states; event 39 takes it to Attack Start.
        EnemyOutOfReachState EnemyOutOfReachState_1103 = new EnemyOutOfReachState();
        EnemyOutOfReachState_1103.InitializeStateBasics(l_transform, hfsm_, 1102, "Out of Reach");
        EnemyOutOfReachState_1103.AddParallel();

        EnemyInSenseState_428.AddChild(0, EnemyOutOfReachState_1103, true);

        // An EnemyStandState named Shoot, which is the waiting point before a throw.
        EnemyStandState EnemyStandState_1097 = new EnemyStandState();
        EnemyStandState_1097.InitializeStateBasics(l_transform, hfsm_, 1098, "Shoot");

        EnemyOutOfReachState_1103.AddChild(0, EnemyStandState_1097, false);

        // Behavior Choose is the Out of Reach child added with true. It waits half a second, then
        // picks a throw or a walk.
        SpearSoldierBehaviorChooseState SpearSoldierBehaviorChooseState_1104 = new SpearSoldierBehaviorChooseState();
        SpearSoldierBehaviorChooseState_1104.InitializeStateBasics(l_transform, hfsm_, 1105, "Behavior Choose");

        EnemyOutOfReachState_1103.AddChild(0, SpearSoldierBehaviorChooseState_1104, true);

        EnemyMoveToPlayerState EnemyMoveToPlayerState_1105 = new EnemyMoveToPlayerState();
        EnemyMoveToPlayerState_1105.InitializeStateBasics(l_transform, hfsm_, 1106, "Move to Traget");

        EnemyOutOfReachState_1103.AddChild(0, EnemyMoveToPlayerState_1105, false);

        // Range Attack Start and Range Attack are children of In Sense beside Out of Reach, not
        // inside it.
        Range_Attack_Start_1099 = new SpearSoldierRangeAttackStart();
        Range_Attack_Start_1099.InitializeStateBasics(l_transform, hfsm_, 1099, "Range Attack Start");

        EnemyInSenseState_428.AddChild(0, Range_Attack_Start_1099, false);

        Range_Attack_1100 = new SpearSoldierRangeAttack();
        Range_Attack_1100.InitializeStateBasics(l_transform, hfsm_, 1100, "Range Attack");

        EnemyInSenseState_428.AddChild(0, Range_Attack_1100, false);

        EnemyHitState EnemyHitState_535 = new EnemyHitState();
        EnemyHitState_535.InitializeStateBasics(l_transform, hfsm_, 536, "Hit");

        EnemyInScreenState_339.AddChild(0, EnemyHitState_535, false);

        RedoState RedoState_543 = new RedoState();
        RedoState_543.InitializeStateBasics(l_transform, hfsm_, 563, "Hit Redo");

        EnemyInScreenState_339.AddChild(0, RedoState_543, false);

        EnemyDeadState EnemyDeadState_654 = new EnemyDeadState();
        EnemyDeadState_654.InitializeStateBasics(l_transform, hfsm_, 655, "Dead");

        EnemyInScreenState_339.AddChild(0, EnemyDeadState_654, false);

        // A local here, unlike the skeleton's Corpse_Throw_562 field; this handler writes nothing
        // to it.
        EnemyCorpseThrowState EnemyCorpseThrowState_1206 = new EnemyCorpseThrowState();
        EnemyCorpseThrowState_1206.InitializeStateBasics(l_transform, hfsm_, 1207, "Corps Throw");

        EnemyInScreenState_339.AddChild(0, EnemyCorpseThrowState_1206, false);

        HaltState HaltState_1207 = new HaltState();
        HaltState_1207.InitializeStateBasics(l_transform, hfsm_, 1208, "Halt");

        EnemyInScreenState_339.AddChild(0, HaltState_1207, false);

        // Initial leads to Wait Out of Screen on -1, and 75 from Wait Out of Screen or Main
        // returns to it.
        EmptyState EmptyState_1084 = new EmptyState();
        EmptyState_1084.InitializeStateBasics(l_transform, hfsm_, 1085, "Initial");

        ROOT_434.AddChild(0, EmptyState_1084, true);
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
        // Events 35 and 36 move between Out of Sense and In Sense, each added on the state it
        // leaves.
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
        // Event 33 takes Wait Out of Screen into Main; its other exits are on 75, 17 and 132.
        EmptyState_223.AddTransition(new TransitionComponent(
            hfsm_,
            EmptyState_223,
            33,
            null,
            EnemyInScreenState_339));

        // Only this transition and the one from Shoot carry a condition array. Here, an
        // EnemyHitCondition built with Behavior as source and Hit as target goes with event 94.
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
        // A further 94 in Hit goes to Hit Redo and the next one goes back to Hit, so a run of 94s
        // alternates between the two.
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
        // Melee path: Attack Start moves to Attack on 11, and Attack returns to Out of Reach on
        // 11.
        EnemyAttackStartState_436.AddTransition(new TransitionComponent(
            hfsm_,
            EnemyAttackStartState_436,
            11,
            null,
            Attack_438));
        EmptyState_1084.AddTransition(new TransitionComponent(
            hfsm_,
            EmptyState_1084,
            -1,
            null,
            EmptyState_223));
        EmptyState_223.AddTransition(new TransitionComponent(
            hfsm_,
            EmptyState_223,
            75,
            null,
            EmptyState_1084));
        EnemyInScreenState_339.AddTransition(new TransitionComponent(
            hfsm_,
            EnemyInScreenState_339,
            75,
            null,
            EmptyState_1084));


        // Shoot advances to Range Attack Start on 46 through a transition that also carries a
        // SpearSoldierRangeAttackStartCondition initialized with Shoot and Range Attack Start.
        var EnemyStandState_1097_SpearSoldierRangeAttackStart_1099_TRANSITION_0_CONDITIONS = new ICondition[1];
        EnemyStandState_1097_SpearSoldierRangeAttackStart_1099_TRANSITION_0_CONDITIONS[0] = new SpearSoldierRangeAttackStartCondition();
        EnemyStandState_1097_SpearSoldierRangeAttackStart_1099_TRANSITION_0_CONDITIONS[0].Initialize(l_transform, EnemyStandState_1097, Range_Attack_Start_1099);
        EnemyStandState_1097.AddTransition(new TransitionComponent(
            hfsm_,
            EnemyStandState_1097,
            46,
            null,
            Range_Attack_Start_1099,
            EnemyStandState_1097_SpearSoldierRangeAttackStart_1099_TRANSITION_0_CONDITIONS));

        // Range Attack Start advances to Range Attack on 83, the only use of that code in either
        // state machine here.
        Range_Attack_Start_1099.AddTransition(new TransitionComponent(
            hfsm_,
            Range_Attack_Start_1099,
            83,
            null,
            Range_Attack_1100));

        // Attack and Range Attack both return to Out of Reach on 11, so each attack ends back at
        // Out of Reach.
        Attack_438.AddTransition(new TransitionComponent(
            hfsm_,
            Attack_438,
            11,
            null,
            EnemyOutOfReachState_1103));
        Range_Attack_1100.AddTransition(new TransitionComponent(
            hfsm_,
            Range_Attack_1100,
            11,
            null,
            EnemyOutOfReachState_1103));
        // Behavior Choose has two exits: 102 to Shoot and 101 to Move to Traget.
        SpearSoldierBehaviorChooseState_1104.AddTransition(new TransitionComponent(
            hfsm_,
            SpearSoldierBehaviorChooseState_1104,
            102,
            null,
            EnemyStandState_1097));
        SpearSoldierBehaviorChooseState_1104.AddTransition(new TransitionComponent(
            hfsm_,
            SpearSoldierBehaviorChooseState_1104,
            101,
            null,
            EnemyMoveToPlayerState_1105));
        // Move to Traget returns to Behavior Choose on 46, so a walk ends in a fresh choice.
        EnemyMoveToPlayerState_1105.AddTransition(new TransitionComponent(
            hfsm_,
            EnemyMoveToPlayerState_1105,
            46,
            null,
            SpearSoldierBehaviorChooseState_1104));
        EnemyOutOfReachState_1103.AddTransition(new TransitionComponent(
            hfsm_,
            EnemyOutOfReachState_1103,
            39,
            null,
            EnemyAttackStartState_436));
        // Corpse Throw is reached on 17 from Hit, Behavior, Halt and Wait Out of Screen.
        EnemyHitState_535.AddTransition(new TransitionComponent(
            hfsm_,
            EnemyHitState_535,
            17,
            null,
            EnemyCorpseThrowState_1206));
        EmptyState_534.AddTransition(new TransitionComponent(
            hfsm_,
            EmptyState_534,
            17,
            null,
            EnemyCorpseThrowState_1206));
        HaltState_1207.AddTransition(new TransitionComponent(
            hfsm_,
            HaltState_1207,
            17,
            null,
            EnemyCorpseThrowState_1206));
        EmptyState_223.AddTransition(new TransitionComponent(
            hfsm_,
            EmptyState_223,
            17,
            null,
            EnemyCorpseThrowState_1206));
        // Halt returns to Behavior on 46 and is entered on 132 from Behavior, Hit and Wait Out of
        // Screen.
        HaltState_1207.AddTransition(new TransitionComponent(
            hfsm_,
            HaltState_1207,
            46,
            null,
            EmptyState_534));
        EmptyState_534.AddTransition(new TransitionComponent(
            hfsm_,
            EmptyState_534,
            132,
            null,
            HaltState_1207));
        EnemyHitState_535.AddTransition(new TransitionComponent(
            hfsm_,
            EnemyHitState_535,
            132,
            null,
            HaltState_1207));
        EmptyState_223.AddTransition(new TransitionComponent(
            hfsm_,
            EmptyState_223,
            132,
            null,
            HaltState_1207));

        // ROOT gets null as its parent; pRootState is assigned only after every state and
        // transition exists.
        ROOT_434.SetParentParallelIndex(null, 0);
        hfsm_.pRootState = ROOT_434;
        // Subscribed last, so the handler cannot run before the three state fields are assigned.
        hfsm_.OnBeforeSettingHFSMState += hfsm_OnBeforeSettingHFSMState;
    }

    /// <summary>
    /// Finds each target field by its string name via ReflectionUtility.GetField and writes the
    /// inspector value with FieldInfo.SetValue, every time the event is raised. The strings must
    /// equal the field names declared in the state classes, so renaming a field there means
    /// changing the string here.
    /// </summary>
    private void hfsm_OnBeforeSettingHFSMState(HFSM hfsm)
    {
        System.Type Attack_438_type = Attack_438.GetType();
        FieldInfo Attack_438_FieldInfo_pMeleeWeapon = ReflectionUtility.GetField(Attack_438_type, "pMeleeWeapon");
        Attack_438_FieldInfo_pMeleeWeapon.SetValue(Attack_438, Attack_pMeleeWeapon);
        FieldInfo Attack_438_FieldInfo_pDisableHit = ReflectionUtility.GetField(Attack_438_type, "pDisableHit");
        Attack_438_FieldInfo_pDisableHit.SetValue(Attack_438, Attack_pDisableHit);
        FieldInfo Attack_438_FieldInfo_pMoveStartSpeed = ReflectionUtility.GetField(Attack_438_type, "pMoveStartSpeed");
        Attack_438_FieldInfo_pMoveStartSpeed.SetValue(Attack_438, Attack_pMoveStartSpeed);
        FieldInfo Attack_438_FieldInfo_pMoveStopAcceleration = ReflectionUtility.GetField(Attack_438_type, "pMoveStopAcceleration");
        Attack_438_FieldInfo_pMoveStopAcceleration.SetValue(Attack_438, Attack_pMoveStopAcceleration);

        System.Type Range_Attack_Start_1099_type = Range_Attack_Start_1099.GetType();
        FieldInfo Range_Attack_Start_1099_FieldInfo_weapon_animator_ = ReflectionUtility.GetField(Range_Attack_Start_1099_type, "weapon_animator_");
        Range_Attack_Start_1099_FieldInfo_weapon_animator_.SetValue(Range_Attack_Start_1099, weapon_animator_);
        FieldInfo Range_Attack_Start_1099_FieldInfo_RangeAttackHitCancelModifer = ReflectionUtility.GetField(Range_Attack_Start_1099_type, "RangeAttackHitCancelModifer");
        Range_Attack_Start_1099_FieldInfo_RangeAttackHitCancelModifer.SetValue(Range_Attack_Start_1099, Range_Attack_Start_RangeAttackHitCancelModifer);

        // Range Attack receives only the shared weapon animator, not the hit-cancel modifier.
        System.Type Range_Attack_1100_type = Range_Attack_1100.GetType();
        FieldInfo Range_Attack_1100_FieldInfo_weapon_animator_ = ReflectionUtility.GetField(Range_Attack_1100_type, "weapon_animator_");
        Range_Attack_1100_FieldInfo_weapon_animator_.SetValue(Range_Attack_1100, weapon_animator_);
    }
}
