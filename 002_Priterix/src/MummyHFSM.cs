/*
 * Builds the mummy's hierarchical state machine once, at initialization, and passes the attack
 * tuning set in the inspector on to its attack states. The machine runs Initial, then Wait Out of
 * Screen, then Main. Inside Main, the Behavior branch switches between Out of Sense wandering and
 * In Sense combat, while Hit, Hit Redo, Corpse Throw, Dead and Halt State sit beside it as
 * siblings. Every link between states is an integer event code wired through AddTransition. The
 * two attack states are kept in fields so that the handler registered on OnBeforeSettingHFSMState
 * can write the serialized curve, weapon and movement values into them by reflection.
 */
using UnityEngine;
using ZenraRen;
using System;
using Valrarel.Utilities;
using Priterix;
using Priterix.Weapon;
using System.Reflection;


public class MummyHFSM : HFSMComponent {
/// <summary>
/// This class never uses these inspector values itself; each one is copied into the field with the
/// same suffix on Attack Start or Attack when the HFSM raises OnBeforeSettingHFSMState.
/// </summary>
[UnityEngine.SerializeField]
private AnimationCurve AttackStart_move_curve_;
[UnityEngine.SerializeField]
private CircleWeaponComponent Attack_pMeleeWeapon;
[UnityEngine.SerializeField]
private bool Attack_pDisableHit;
[UnityEngine.SerializeField]
private float Attack_pMoveStartSpeed;
[UnityEngine.SerializeField]
private float Attack_pMoveStopAcceleration;
[UnityEngine.SerializeField]
private AnimationCurve Attack_move_curve_;

/// <summary>
/// Unlike the other states, these two are held as fields because the reflection handler runs after
/// Initialization returns and needs these exact instances.
/// </summary>
private MummyAttackStartState Attack_Start_437;
private MummyAttackMeleeState Attack_438;

	protected override void Initialization ()
	{
        Transform transform = this.transform;
        hfsm_ = new ZenraRen.HFSM(transform);
        
        EmptyState hfsm_0 = new EmptyState();
        hfsm_0.InitializeStateBasics(transform, hfsm_, -1, @"ROOT");
        hfsm_0.AddParallel();
        
        EmptyState hfsm_1 = new EmptyState();
        hfsm_1.InitializeStateBasics(transform, hfsm_, 224, @"Wait Out of Screen");
        hfsm_0.AddChild(0, hfsm_1);
        
        EnemyInScreenState hfsm_2 = new EnemyInScreenState();
        hfsm_2.InitializeStateBasics(transform, hfsm_, 340, @"Main");
        hfsm_2.AddParallel();
        hfsm_0.AddChild(0, hfsm_2);
        
        EmptyState hfsm_3 = new EmptyState();
        hfsm_3.InitializeStateBasics(transform, hfsm_, 535, @"Behavior");
        hfsm_3.AddParallel();
        // Behavior holds both the wandering branch and the combat branch, and the hit, halt and
        // corpse-throw transitions below are wired on Behavior itself rather than on its children.
        hfsm_2.AddChild(0, hfsm_3, true);
        
        EnemyOutOfSenseState hfsm_4 = new EnemyOutOfSenseState();
        hfsm_4.InitializeStateBasics(transform, hfsm_, 428, @"Out of Sense");
        hfsm_4.AddParallel();
        hfsm_3.AddChild(0, hfsm_4, true);
        
        EnemyStandState hfsm_5 = new EnemyStandState();
        hfsm_5.InitializeStateBasics(transform, hfsm_, 430, @"Stand");
        hfsm_4.AddChild(0, hfsm_5);
        
        EnemyRandomMoveState hfsm_6 = new EnemyRandomMoveState();
        hfsm_6.InitializeStateBasics(transform, hfsm_, 431, @"Random Move");
        hfsm_4.AddChild(0, hfsm_6, true);
        
        EnemyInSenseState hfsm_7 = new EnemyInSenseState();
        hfsm_7.InitializeStateBasics(transform, hfsm_, 429, @"In Sense");
        hfsm_7.AddParallel();
        hfsm_3.AddChild(0, hfsm_7);
        Attack_Start_437 = new MummyAttackStartState();
        Attack_Start_437.InitializeStateBasics(transform, hfsm_, 437, @"Attack Start");
        hfsm_7.AddChild(0, Attack_Start_437);
        Attack_438 = new MummyAttackMeleeState();
        Attack_438.InitializeStateBasics(transform, hfsm_, 438, @"Attack");
        hfsm_7.AddChild(0, Attack_438);
        EnemyMoveToPlayerSideState hfsm_8 = new EnemyMoveToPlayerSideState();
        hfsm_8.InitializeStateBasics(transform, hfsm_, 662, @"Move To Player");
        hfsm_7.AddChild(0, hfsm_8, true);
        
        MummyCooldownState hfsm_9 = new MummyCooldownState();
        hfsm_9.InitializeStateBasics(transform, hfsm_, 1118, @"Cooldown");
        hfsm_7.AddChild(0, hfsm_9);
        
        MummyWaitBeforAttackState hfsm_10 = new MummyWaitBeforAttackState();
        hfsm_10.InitializeStateBasics(transform, hfsm_, 1119, @"Wait for Attack");
        hfsm_7.AddChild(0, hfsm_10);
        
        EnemyHitState hfsm_11 = new EnemyHitState();
        hfsm_11.InitializeStateBasics(transform, hfsm_, 536, @"Hit");
        hfsm_2.AddChild(0, hfsm_11);
        
        EnemyCorpseThrowState hfsm_12 = new EnemyCorpseThrowState();
        hfsm_12.InitializeStateBasics(transform, hfsm_, 562, @"Corpse Throw");
        hfsm_2.AddChild(0, hfsm_12);
        
        RedoState hfsm_13 = new RedoState();
        hfsm_13.InitializeStateBasics(transform, hfsm_, 563, @"Hit Redo");
        hfsm_2.AddChild(0, hfsm_13);
        
        EnemyDeadState hfsm_14 = new EnemyDeadState();
        hfsm_14.InitializeStateBasics(transform, hfsm_, 655, @"Dead");
        hfsm_2.AddChild(0, hfsm_14);
        
        HaltState hfsm_15 = new HaltState();
        hfsm_15.InitializeStateBasics(transform, hfsm_, 1221, @"Halt State");
        hfsm_2.AddChild(0, hfsm_15);
        
        EmptyState hfsm_16 = new EmptyState();
        hfsm_16.InitializeStateBasics(transform, hfsm_, 1075, @"Initial");
        hfsm_0.AddChild(0, hfsm_16, true);
        // Stand and Random Move hand over to each other on event 46, so idle movement alternates
        // between them while Out of Sense is active.
        hfsm_5.AddTransition(new TransitionComponent(hfsm_, hfsm_5, 46, null, hfsm_6));
        hfsm_6.AddTransition(new TransitionComponent(hfsm_, hfsm_6, 46, null, hfsm_5));
        // Events 35 and 36 move Behavior's active branch from Out of Sense to In Sense and back.
        hfsm_4.AddTransition(new TransitionComponent(hfsm_, hfsm_4, 35, null, hfsm_7));
        hfsm_7.AddTransition(new TransitionComponent(hfsm_, hfsm_7, 36, null, hfsm_4));
        // Main is entered only from Wait Out of Screen, on event 33.
        hfsm_1.AddTransition(new TransitionComponent(hfsm_, hfsm_1, 33, null, hfsm_2));
        // This is the only transition here with a condition: going from Behavior to Hit on event
        // 94 also requires EnemyHitCondition, which is initialized with both the source and the
        // target state.
        ICondition hitCondition = new EnemyHitCondition();
        hitCondition.Initialize(transform, hfsm_3, hfsm_11);
        hfsm_3.AddTransition(new TransitionComponent(hfsm_, hfsm_3, 94, null, hfsm_11, hitCondition));
        hfsm_11.AddTransition(new TransitionComponent(hfsm_, hfsm_11, 11, null, hfsm_3));
        hfsm_3.AddTransition(new TransitionComponent(hfsm_, hfsm_3, 17, null, hfsm_12));
        hfsm_11.AddTransition(new TransitionComponent(hfsm_, hfsm_11, 17, null, hfsm_12));
        // Another event 94 while in Hit goes to Hit Redo, and 94 there goes back to Hit, so
        // repeated hits bounce between the two states and Hit is entered afresh each time.
        hfsm_11.AddTransition(new TransitionComponent(hfsm_, hfsm_11, 94, null, hfsm_13));
        hfsm_13.AddTransition(new TransitionComponent(hfsm_, hfsm_13, 94, null, hfsm_11));
        // The combat cycle runs as follows: Attack Start goes to Attack on 11, and Attack goes to
        // Cooldown on 11. Cooldown, Move To Player and Wait for Attack then each pass to the next
        // on 46, and Wait for Attack closes the loop back at Attack Start.
        Attack_Start_437.AddTransition(new TransitionComponent(hfsm_, Attack_Start_437, 11, null, Attack_438));
        // Initial moves on to Wait Out of Screen on event code -1, and event 75 from Wait Out of
        // Screen or from Main sends the machine back to Initial, restarting the outer sequence.
        hfsm_16.AddTransition(new TransitionComponent(hfsm_, hfsm_16, -1, null, hfsm_1));
        hfsm_1.AddTransition(new TransitionComponent(hfsm_, hfsm_1, 75, null, hfsm_16));
        hfsm_2.AddTransition(new TransitionComponent(hfsm_, hfsm_2, 75, null, hfsm_16));
        Attack_438.AddTransition(new TransitionComponent(hfsm_, Attack_438, 11, null, hfsm_9));
        hfsm_9.AddTransition(new TransitionComponent(hfsm_, hfsm_9, 46, null, hfsm_8));
        hfsm_8.AddTransition(new TransitionComponent(hfsm_, hfsm_8, 46, null, hfsm_10));
        hfsm_10.AddTransition(new TransitionComponent(hfsm_, hfsm_10, 46, null, Attack_Start_437));
        // Event 17 leads to Corpse Throw from Wait Out of Screen, Behavior, Hit and Halt State.
        // Event 132 leads to Halt State from Wait Out of Screen, Hit and Behavior, and Halt State
        // returns to Behavior on 46.
        hfsm_1.AddTransition(new TransitionComponent(hfsm_, hfsm_1, 17, null, hfsm_12));
        hfsm_1.AddTransition(new TransitionComponent(hfsm_, hfsm_1, 132, null, hfsm_15));
        hfsm_11.AddTransition(new TransitionComponent(hfsm_, hfsm_11, 132, null, hfsm_15));
        hfsm_3.AddTransition(new TransitionComponent(hfsm_, hfsm_3, 132, null, hfsm_15));
        hfsm_15.AddTransition(new TransitionComponent(hfsm_, hfsm_15, 17, null, hfsm_12));
        hfsm_15.AddTransition(new TransitionComponent(hfsm_, hfsm_15, 46, null, hfsm_3));

        // The root has no parent, so it is given null before being installed as pRootState.
        hfsm_0.SetParentParallelIndex(null);
        hfsm_.pRootState = hfsm_0;
        // The handler is attached last, after the tree exists, so both attack-state fields it
        // reads are already assigned.
        hfsm_.OnBeforeSettingHFSMState += this.hfsm_OnBeforeSettingHFSMState;
	}

    /// <summary>
    /// Runs when the HFSM is about to set its state and overwrites six fields on the two attack
    /// states with this component's serialized values. Because of this, values edited on the
    /// component reach states that were created with new.
    /// </summary>
    void hfsm_OnBeforeSettingHFSMState(HFSM hfsm)
    {
        Type stateType = Attack_Start_437.GetType();
        // Fields are found by name string, so renaming move_curve_, pMeleeWeapon or the other
        // target fields in the state classes is not caught by the compiler.
        ReflectionUtility.GetField(stateType, "move_curve_").SetValue(Attack_Start_437, AttackStart_move_curve_);
        stateType = Attack_438.GetType();
        // The type is looked up again because MummyAttackMeleeState carries its own separate set
        // of fields.
        ReflectionUtility.GetField(stateType, "pMeleeWeapon").SetValue(Attack_438, Attack_pMeleeWeapon);
        ReflectionUtility.GetField(stateType, "pDisableHit").SetValue(Attack_438, Attack_pDisableHit);
        ReflectionUtility.GetField(stateType, "pMoveStartSpeed").SetValue(Attack_438, Attack_pMoveStartSpeed);
        ReflectionUtility.GetField(stateType, "pMoveStopAcceleration").SetValue(Attack_438, Attack_pMoveStopAcceleration);
        ReflectionUtility.GetField(stateType, "move_curve_").SetValue(Attack_438, Attack_move_curve_);
    }
}
