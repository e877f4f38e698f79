/*
 * Builds the poison maggot's hierarchical state machine, assembling each subtree before attaching
 * it to its parent. It keeps the mummy's outer shape of Initial, Wait Out of Screen and Main.
 * Here, though, In Sense splits into Out of Reach, which chases or wanders, and In Reach, which
 * circles the player or wanders. Attack Start, Attack and Die sit beside Behavior under Main, and
 * the attack chain leads straight into Die and then Dead. No state needs inspector values, so
 * there is no setup handler.
 */
using UnityEngine;
using System;
using Valrarel;
using ZenraRen;
using Valrarel.Utilities;
using Priterix;
using Priterix.Effect;
using Priterix.Enemy;
using Priterix.Weapon;

public class PoisonMaggotHFSM : HFSMComponent {





	protected override void Initialization ()
	{
        Transform transform = this.transform;
        hfsm_ = new ZenraRen.HFSM(transform);

        // Logging is switched off only on the root; every other state keeps its default.
        State hfsm_0 = new EmptyState() { pIsLogEnabled = false };
        hfsm_0.InitializeStateBasics(transform, hfsm_, -1, @"ROOT");
        hfsm_0.AddParallel();
        
        EmptyState hfsm_1 = new EmptyState();
        hfsm_1.InitializeStateBasics(transform, hfsm_, 224, @"Wait Out of Screen");
        hfsm_0.AddChild(0, hfsm_1);
        
        EnemyInScreenState hfsm_2 = new EnemyInScreenState();
        hfsm_2.InitializeStateBasics(transform, hfsm_, 340, @"Main");
        hfsm_2.AddParallel();
        
        EmptyState hfsm_3 = new EmptyState();
        hfsm_3.InitializeStateBasics(transform, hfsm_, 535, @"Behavior");
        hfsm_3.AddParallel();
        
        EnemyOutOfSenseState hfsm_4 = new EnemyOutOfSenseState();
        hfsm_4.InitializeStateBasics(transform, hfsm_, 428, @"Out of Sense");
        hfsm_4.AddParallel();
        
        EnemyStandState hfsm_5 = new EnemyStandState();
        hfsm_5.InitializeStateBasics(transform, hfsm_, 430, @"Stand");
        hfsm_4.AddChild(0, hfsm_5);
        
        EnemyRandomMoveState hfsm_6 = new EnemyRandomMoveState();
        hfsm_6.InitializeStateBasics(transform, hfsm_, 431, @"Random Move");
        hfsm_4.AddChild(0, hfsm_6, true);
        // Out of Sense is attached only after its Stand and Random Move children exist. The same
        // build-then-attach order holds for each branch below, Main included, which joins the root
        // only after its whole subtree is built.
        hfsm_3.AddChild(0, hfsm_4, true);
        
        EnemyInSenseState hfsm_7 = new EnemyInSenseState();
        hfsm_7.InitializeStateBasics(transform, hfsm_, 429, @"In Sense");
        hfsm_7.AddParallel();
        
        EnemyOutOfReachState hfsm_8 = new EnemyOutOfReachState();
        hfsm_8.InitializeStateBasics(transform, hfsm_, 1056, @"Out of Reach");
        hfsm_8.AddParallel();
        
        EnemyMoveToTargetState hfsm_9 = new EnemyMoveToTargetState();
        hfsm_9.InitializeStateBasics(transform, hfsm_, 1053, @"Move to Target");
        hfsm_8.AddChild(0, hfsm_9, true);
        
        EnemyRandomMoveState hfsm_10 = new EnemyRandomMoveState();
        hfsm_10.InitializeStateBasics(transform, hfsm_, 1054, @"Random Move");
        hfsm_8.AddChild(0, hfsm_10);
        hfsm_7.AddChild(0, hfsm_8, true);
        
        EnemyInReachState hfsm_11 = new EnemyInReachState();
        hfsm_11.InitializeStateBasics(transform, hfsm_, 1057, @"In Reach");
        hfsm_11.AddParallel();
        
        EnemyMoveAroundPlayerState hfsm_12 = new EnemyMoveAroundPlayerState();
        hfsm_12.InitializeStateBasics(transform, hfsm_, 1058, @"Move Around PLayer");
        hfsm_11.AddChild(0, hfsm_12, true);
        
        EnemyRandomMoveState hfsm_13 = new EnemyRandomMoveState();
        // This is a third, separate Random Move instance with its own ID, apart from the ones
        // under Out of Sense and Out of Reach.
        hfsm_13.InitializeStateBasics(transform, hfsm_, 1059, @"Randmo Move");
        hfsm_11.AddChild(0, hfsm_13);
        hfsm_7.AddChild(0, hfsm_11);
        hfsm_3.AddChild(0, hfsm_7);
        hfsm_2.AddChild(0, hfsm_3, true);
        
        EnemyHitState hfsm_14 = new EnemyHitState();
        hfsm_14.InitializeStateBasics(transform, hfsm_, 536, @"Hit");
        hfsm_2.AddChild(0, hfsm_14);
        
        // Die uses ID 562, the ID the mummy gives to Corpse Throw, but here it is reached only
        // from Attack.
        PoisonMaggotDieState hfsm_15 = new PoisonMaggotDieState();
        hfsm_15.InitializeStateBasics(transform, hfsm_, 562, @"Die");
        hfsm_2.AddChild(0, hfsm_15);
        
        RedoState hfsm_16 = new RedoState();
        hfsm_16.InitializeStateBasics(transform, hfsm_, 563, @"Hit Redo");
        hfsm_2.AddChild(0, hfsm_16);
        
        EnemyDeadState hfsm_17 = new EnemyDeadState();
        hfsm_17.InitializeStateBasics(transform, hfsm_, 655, @"Dead");
        hfsm_2.AddChild(0, hfsm_17);
        
        // The attack states sit beside Behavior rather than inside In Sense, so starting an attack
        // leaves the whole Behavior branch.
        PoisonMaggotAttackStartState hfsm_18 = new PoisonMaggotAttackStartState();
        hfsm_18.InitializeStateBasics(transform, hfsm_, 1060, @"Attack Start");
        hfsm_2.AddChild(0, hfsm_18);
        
        PoisonMaggotAttackState hfsm_19 = new PoisonMaggotAttackState();
        hfsm_19.InitializeStateBasics(transform, hfsm_, 1061, @"Attack");
        hfsm_2.AddChild(0, hfsm_19);
        hfsm_0.AddChild(0, hfsm_2);
        
        EmptyState hfsm_20 = new EmptyState();
        hfsm_20.InitializeStateBasics(transform, hfsm_, 1084, @"Initial");
        hfsm_0.AddChild(0, hfsm_20, true);
        hfsm_5.AddTransition(new TransitionComponent(hfsm_, hfsm_5, 46, null, hfsm_6));
        hfsm_6.AddTransition(new TransitionComponent(hfsm_, hfsm_6, 46, null, hfsm_5));
        hfsm_4.AddTransition(new TransitionComponent(hfsm_, hfsm_4, 35, null, hfsm_7));
        hfsm_7.AddTransition(new TransitionComponent(hfsm_, hfsm_7, 36, null, hfsm_4));
        hfsm_1.AddTransition(new TransitionComponent(hfsm_, hfsm_1, 33, null, hfsm_2));
        // No condition is attached here, unlike the mummy's hit transition, so event 94 alone
        // moves Behavior to Hit.
        hfsm_3.AddTransition(new TransitionComponent(hfsm_, hfsm_3, 94, null, hfsm_14));
        hfsm_14.AddTransition(new TransitionComponent(hfsm_, hfsm_14, 11, null, hfsm_3));
        hfsm_14.AddTransition(new TransitionComponent(hfsm_, hfsm_14, 94, null, hfsm_16));
        hfsm_16.AddTransition(new TransitionComponent(hfsm_, hfsm_16, 94, null, hfsm_14));
        hfsm_15.AddTransition(new TransitionComponent(hfsm_, hfsm_15, 11, null, hfsm_17));
        // Move to Target hands over to the Out of Reach Random Move on event code -1, and that
        // Random Move returns to it on 46.
        hfsm_9.AddTransition(new TransitionComponent(hfsm_,  hfsm_9, -1, null, hfsm_10));
        // Event 39 moves In Sense's active branch from Out of Reach to In Reach, and event 87
        // moves it back.
        hfsm_8.AddTransition(new TransitionComponent(hfsm_, hfsm_8, 39, null, hfsm_11));
        hfsm_12.AddTransition(new TransitionComponent(hfsm_, hfsm_12, 46, null, hfsm_13));
        hfsm_13.AddTransition(new TransitionComponent(hfsm_, hfsm_13, 46, null, hfsm_12));
        hfsm_11.AddTransition(new TransitionComponent(hfsm_, hfsm_11, 87, null, hfsm_8));
        // Event 17 from Behavior or Hit starts the attack. Attack Start goes to Attack on 11,
        // Attack goes to Die on 11, and Die goes to Dead on 11, so every attack that completes
        // ends in the maggot's death.
        hfsm_3.AddTransition(new TransitionComponent(hfsm_, hfsm_3, 17, null, hfsm_18));
        hfsm_14.AddTransition(new TransitionComponent(hfsm_, hfsm_14, 17, null, hfsm_18));
        hfsm_18.AddTransition(new TransitionComponent(hfsm_, hfsm_18, 11, null, hfsm_19));
        hfsm_19.AddTransition(new TransitionComponent(hfsm_, hfsm_19, 11, null, hfsm_15));
        hfsm_10.AddTransition(new TransitionComponent(hfsm_, hfsm_10, 46, null, hfsm_9));
        // Initial moves to Wait Out of Screen on -1, and event 75 from Wait Out of Screen or Main
        // returns the machine to Initial.
        hfsm_20.AddTransition(new TransitionComponent(hfsm_, hfsm_20, -1, null, hfsm_1));
        hfsm_1.AddTransition(new TransitionComponent(hfsm_, hfsm_1, 75, null, hfsm_20));
        hfsm_2.AddTransition(new TransitionComponent(hfsm_, hfsm_2, 75, null, hfsm_20));

        // The root is given a null parent index before it is installed as pRootState.
        hfsm_0.SetParentParallelIndex(null);
        hfsm_.pRootState = hfsm_0;
	}}
