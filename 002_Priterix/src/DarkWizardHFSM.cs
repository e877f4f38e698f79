/*
 * Builds the dark wizard's whole state tree in code, then wires transitions keyed by event codes,
 * then installs the root. ROOT holds Initial, Wait Out of Screen and Main; Main holds Behavior
 * beside the reaction states Hit, Corpse Throw, Hit Redo and Halt, plus the ritual and spawn
 * states. Behavior splits into Out of Sense and In Sense, and In Sense into In Reach, which runs
 * the corruption attack cycle, and Out of Reach, which stands, wanders or approaches. Control runs
 * Initial, Wait Out of Screen, Main, CheckForRitualState, then RitualState or Spawn, then
 * Behavior.
 */
using UnityEngine;
using ZenraRen;

public class DarkWizardHFSM : HFSMComponent
{
    /// <summary>
    /// Kept as a field because code 17 from many states leads here and the before-setting handler
    /// reads it.
    /// </summary>
    private EnemyCorpseThrowState Corpse_Throw_562;

    /// <summary>
    /// States are all created and attached before any transition, because each TransitionComponent
    /// takes the source and target instances; the root is assigned last.
    /// </summary>
    protected override void Initialization()
    {
        Transform game_object_transform = this.transform;

        // Every state below gets this same hfsm_ and transform through InitializeStateBasics, plus
        // a numeric id and a display name.
        hfsm_ = new HFSM(game_object_transform);

        EmptyState State_ROOT_0 = new EmptyState();
        State_ROOT_0.InitializeStateBasics(game_object_transform, hfsm_, -1, "ROOT");
        // Each parent passes true to exactly one of its AddChild calls; the flagged children here
        // are Initial, CheckForRitualState, Out of Sense, Stand 430, Out of Rreach, Stand 1130 and
        // Spawn Start.
        State_ROOT_0.AddParallel();

        EmptyState State_Wait_Out_of_Screen_224 = new EmptyState();
        State_Wait_Out_of_Screen_224.InitializeStateBasics(game_object_transform, hfsm_, 224, "Wait Out of Screen");
        State_ROOT_0.AddChild(0, State_Wait_Out_of_Screen_224, false);

        EnemyInScreenState State_Main_340 = new EnemyInScreenState();
        State_Main_340.InitializeStateBasics(game_object_transform, hfsm_, 340, "Main");
        State_Main_340.AddParallel();
        State_ROOT_0.AddChild(0, State_Main_340, false);

        EmptyState State_Behavior_535 = new EmptyState();
        State_Behavior_535.InitializeStateBasics(game_object_transform, hfsm_, 535, "Behavior");
        State_Behavior_535.AddParallel();
        // Hit, corpse throw and interruption transitions are attached to Behavior itself rather
        // than to its leaf states.
        State_Main_340.AddChild(0, State_Behavior_535, false);

        EnemyOutOfSenseState State_Out_of_Sense_428 = new EnemyOutOfSenseState();
        State_Out_of_Sense_428.InitializeStateBasics(game_object_transform, hfsm_, 428, "Out of Sense");
        State_Out_of_Sense_428.AddParallel();
        State_Behavior_535.AddChild(0, State_Out_of_Sense_428, true);

        EnemyStandState State_Stand_430 = new EnemyStandState();
        State_Stand_430.InitializeStateBasics(game_object_transform, hfsm_, 430, "Stand");
        // Stand 430 and Random Move 1234 alternate with each other on code 46.
        State_Out_of_Sense_428.AddChild(0, State_Stand_430, true);

        EnemyRandomMoveState State_Random_Move_1234 = new EnemyRandomMoveState();
        State_Random_Move_1234.InitializeStateBasics(game_object_transform, hfsm_, 1234, "Random Move");
        State_Out_of_Sense_428.AddChild(0, State_Random_Move_1234, false);

        EnemyInSenseState State_In_Sense_429 = new EnemyInSenseState();
        State_In_Sense_429.InitializeStateBasics(game_object_transform, hfsm_, 429, "In Sense");
        State_In_Sense_429.AddParallel();
        State_Behavior_535.AddChild(0, State_In_Sense_429, false);

        EnemyInReachState State_In_Reach_1122 = new EnemyInReachState();
        State_In_Reach_1122.InitializeStateBasics(game_object_transform, hfsm_, 1122, "In Reach");
        State_In_Reach_1122.AddParallel();
        // In Reach children form a loop: Spawn Start, Spawn Corruption, Spawn End, Stand 1233,
        // Move Around Player, then Spawn Start again.
        State_In_Sense_429.AddChild(0, State_In_Reach_1122, false);

        EnemyMoveAroundPlayerState State_Move_Around_Player_1126 = new EnemyMoveAroundPlayerState();
        State_Move_Around_Player_1126.InitializeStateBasics(game_object_transform, hfsm_, 1126, "Move Around Player");
        State_In_Reach_1122.AddChild(0, State_Move_Around_Player_1126, false);

        DarkWizardSpawnStartState State_Spawn_Start_1124 = new DarkWizardSpawnStartState();
        State_Spawn_Start_1124.InitializeStateBasics(game_object_transform, hfsm_, 1124, "Spawn Start");
        State_In_Reach_1122.AddChild(0, State_Spawn_Start_1124, true);

        DarkWizardSpawnState State_Spawn_Corruption_1123 = new DarkWizardSpawnState();
        State_Spawn_Corruption_1123.InitializeStateBasics(game_object_transform, hfsm_, 1123, "Spawn Corruption");
        State_In_Reach_1122.AddChild(0, State_Spawn_Corruption_1123, false);

        DarkWizardSpawnEndState State_Spawn_End_1232 = new DarkWizardSpawnEndState();
        State_Spawn_End_1232.InitializeStateBasics(game_object_transform, hfsm_, 1232, "Spawn End");
        State_In_Reach_1122.AddChild(0, State_Spawn_End_1232, false);

        // A second EnemyStandState instance with its own id, so its transitions stay apart from
        // Stand 430.
        EnemyStandState State_Stand_1233 = new EnemyStandState();
        State_Stand_1233.InitializeStateBasics(game_object_transform, hfsm_, 1233, "Stand");
        State_In_Reach_1122.AddChild(0, State_Stand_1233, false);

        // The name is spelled as it stands; code 39 leads from here back to In Reach.
        EnemyOutOfReachState State_Out_of_Rreach_1128 = new EnemyOutOfReachState();
        State_Out_of_Rreach_1128.InitializeStateBasics(game_object_transform, hfsm_, 1128, "Out of Rreach");
        State_Out_of_Rreach_1128.AddParallel();
        State_In_Sense_429.AddChild(0, State_Out_of_Rreach_1128, true);

        EnemyRandomMoveState State_Random_Move_1121 = new EnemyRandomMoveState();
        State_Random_Move_1121.InitializeStateBasics(game_object_transform, hfsm_, 1121, "Random Move");
        State_Out_of_Rreach_1128.AddChild(0, State_Random_Move_1121, false);

        DarkWizardStandState State_Stand_1130 = new DarkWizardStandState();
        State_Stand_1130.InitializeStateBasics(game_object_transform, hfsm_, 1130, "Stand");
        // Stand 1130 is the flagged child; it chooses between Random Move on 101 and Move to
        // Player on 102.
        State_Out_of_Rreach_1128.AddChild(0, State_Stand_1130, true);

        DarkWizardMoveToPlayerState State_Move_to_Player_1231 = new DarkWizardMoveToPlayerState();
        State_Move_to_Player_1231.InitializeStateBasics(game_object_transform, hfsm_, 1231, "Move to Player");
        State_Out_of_Rreach_1128.AddChild(0, State_Move_to_Player_1231, false);

        EnemyHitState State_Hit_536 = new EnemyHitState();
        State_Hit_536.InitializeStateBasics(game_object_transform, hfsm_, 536, "Hit");
        // Hit, Corpse Throw, Hit Redo and Halt sit beside Behavior under Main, so entering them
        // leaves Behavior's subtree.
        State_Main_340.AddChild(0, State_Hit_536, false);

        Corpse_Throw_562 = new EnemyCorpseThrowState();
        Corpse_Throw_562.InitializeStateBasics(game_object_transform, hfsm_, 562, "Corpse Throw");
        State_Main_340.AddChild(0, Corpse_Throw_562, false);

        // Hit and Hit Redo bounce on code 94: a second 94 while in Hit goes to Redo, and 94 from
        // Redo enters Hit again.
        RedoState State_Hit_Redo_563 = new RedoState();
        State_Hit_Redo_563.InitializeStateBasics(game_object_transform, hfsm_, 563, "Hit Redo");
        State_Main_340.AddChild(0, State_Hit_Redo_563, false);

        CheckForRitualState State_Check_For_Ritual_State_1235 = new CheckForRitualState();
        State_Check_For_Ritual_State_1235.InitializeStateBasics(game_object_transform, hfsm_, 1235, "CheckForRitualState");
        // Flagged child of Main, so it is the first place Main hands control to.
        State_Main_340.AddChild(0, State_Check_For_Ritual_State_1235, true);

        RitualState State_Ritual_State_1237 = new RitualState();
        State_Ritual_State_1237.InitializeStateBasics(game_object_transform, hfsm_, 1237, "RitualState");
        State_Main_340.AddChild(0, State_Ritual_State_1237, false);


        // Named as a ritual state variable but labelled AfterSummon; it is the wait that follows a
        // ritual.
        AfterRitualWaitState State_Ritual_State_1238 = new AfterRitualWaitState();
        State_Ritual_State_1238.InitializeStateBasics(game_object_transform, hfsm_, 1238, "AfterSummon");
        State_Main_340.AddChild(0, State_Ritual_State_1238, false);

        HaltState State_Halt_State_1239 = new HaltState();
        State_Halt_State_1239.InitializeStateBasics(game_object_transform, hfsm_, 1239, "Halt State");
        State_Main_340.AddChild(0, State_Halt_State_1239, false);

        Priterix.Enemy.DarkWizardBeingSpawnState State_Spawn_1240 = new Priterix.Enemy.DarkWizardBeingSpawnState();
        State_Spawn_1240.InitializeStateBasics(game_object_transform, hfsm_, 1240, "Spawn");
        State_Main_340.AddChild(0, State_Spawn_1240, false);

        EmptyState State_Initial_1075 = new EmptyState();
        State_Initial_1075.InitializeStateBasics(game_object_transform, hfsm_, 1075, "Initial");
        // Flagged child of ROOT; its code -1 transition moves on to Wait Out of Screen.
        State_ROOT_0.AddChild(0, State_Initial_1075, true);

        // Out of Sense goes to In Sense on 35, and In Sense returns on 36.
        State_Out_of_Sense_428.AddTransition(new TransitionComponent(hfsm_, State_Out_of_Sense_428, 35, null, State_In_Sense_429));

        State_In_Sense_429.AddTransition(new TransitionComponent(hfsm_, State_In_Sense_429, 36, null, State_Out_of_Sense_428));

        // Code 33 brings the wizard from waiting off screen into Main.
        State_Wait_Out_of_Screen_224.AddTransition(new TransitionComponent(hfsm_, State_Wait_Out_of_Screen_224, 33, null, State_Main_340));

        TransitionComponent Hit_Transition_94;
        EnemyHitCondition hit_condition = new EnemyHitCondition();
        // The condition is set up with Behavior and Hit, so code 94 from Behavior reaches Hit only
        // when hit_condition passes.
        hit_condition.Initialize(game_object_transform, State_Behavior_535, State_Hit_536);
        Hit_Transition_94 = new TransitionComponent(hfsm_, State_Behavior_535, 94, null, State_Hit_536,
        hit_condition
        );
        State_Behavior_535.AddTransition(Hit_Transition_94);

        // Hit returns to Behavior on code 11.
        State_Hit_536.AddTransition(new TransitionComponent(hfsm_, State_Hit_536, 11, null, State_Behavior_535));

        // Code 17 leads to Corpse Throw from Behavior and Hit here, and later from RitualState,
        // AfterSummon, Wait Out of Screen, Halt, Spawn and CheckForRitualState.
        State_Behavior_535.AddTransition(new TransitionComponent(hfsm_, State_Behavior_535, 17, null, Corpse_Throw_562));

        State_Hit_536.AddTransition(new TransitionComponent(hfsm_, State_Hit_536, 17, null, Corpse_Throw_562));

        TransitionComponent Hit_Transition_94_2;
        // Unlike Behavior's 94, this one has no condition: any 94 in Hit goes to Redo.
        Hit_Transition_94_2 = new TransitionComponent(hfsm_, State_Hit_536, 94, null, State_Hit_Redo_563);
        State_Hit_536.AddTransition(Hit_Transition_94_2);

        State_Hit_Redo_563.AddTransition(new TransitionComponent(hfsm_, State_Hit_Redo_563, 94, null, State_Hit_536));

        State_Initial_1075.AddTransition(new TransitionComponent(hfsm_, State_Initial_1075, -1, null, State_Wait_Out_of_Screen_224));

        // Code 75 from Wait Out of Screen or from Main returns to Initial, which then leads to
        // Wait Out of Screen again.
        State_Wait_Out_of_Screen_224.AddTransition(new TransitionComponent(hfsm_, State_Wait_Out_of_Screen_224, 75, null, State_Initial_1075));

        State_Main_340.AddTransition(new TransitionComponent(hfsm_, State_Main_340, 75, null, State_Initial_1075));

        // In Reach goes to Out of Rreach on 87; 39 brings it back.
        State_In_Reach_1122.AddTransition(new TransitionComponent(hfsm_, State_In_Reach_1122, 87, null, State_Out_of_Rreach_1128));

        State_Out_of_Rreach_1128.AddTransition(new TransitionComponent(hfsm_, State_Out_of_Rreach_1128, 39, null, State_In_Reach_1122));

        // Random Move 1121 returns to Stand 1130 on 46.
        State_Random_Move_1121.AddTransition(new TransitionComponent(hfsm_, State_Random_Move_1121, 46, null, State_Stand_1130));

        State_Stand_1130.AddTransition(new TransitionComponent(hfsm_, State_Stand_1130, (int)Priterix_EventsEnum.DARK_WIZARD_BEHAVIOR1, null, State_Random_Move_1121));

        State_Stand_1130.AddTransition(new TransitionComponent(hfsm_, State_Stand_1130, (int)Priterix_EventsEnum.DARK_WIZARD_BEHAVIOR2, null, State_Move_to_Player_1231));

        // Move to Player returns to Stand 1130 when its move is complete.
        State_Move_to_Player_1231.AddTransition(new TransitionComponent(hfsm_, State_Move_to_Player_1231, (int)Priterix_EventsEnum.MOVE_COMPLETE, null, State_Stand_1130));

        // Spawn Start to Spawn Corruption on 11, Spawn Corruption to Spawn End on 46, Spawn End to
        // Stand 1233 on 11.
        State_Spawn_Start_1124.AddTransition(new TransitionComponent(hfsm_, State_Spawn_Start_1124, 11, null, State_Spawn_Corruption_1123));

        State_Spawn_Corruption_1123.AddTransition(new TransitionComponent(hfsm_, State_Spawn_Corruption_1123, 46, null, State_Spawn_End_1232));

        State_Spawn_End_1232.AddTransition(new TransitionComponent(hfsm_, State_Spawn_End_1232, 11, null, State_Stand_1233));

        // Stand 1233 to Move Around Player on 46, then back to Spawn Start on 46, closing the
        // loop.
        State_Stand_1233.AddTransition(new TransitionComponent(hfsm_, State_Stand_1233, 46, null, State_Move_Around_Player_1126));

        State_Move_Around_Player_1126.AddTransition(new TransitionComponent(hfsm_, State_Move_Around_Player_1126, 46, null, State_Spawn_Start_1124));

        State_Stand_430.AddTransition(new TransitionComponent(hfsm_, State_Stand_430, 46, null, State_Random_Move_1234));

        State_Random_Move_1234.AddTransition(new TransitionComponent(hfsm_, State_Random_Move_1234, 46, null, State_Stand_430));

        ChanceCondition ritual = new ChanceCondition();
        // Initialized with RitualState as source, so RitualState must implement
        // IChanceBasedTransition; ChanceCondition keeps nothing from the Hit argument.
        ritual.Initialize(this.transform, State_Ritual_State_1237, State_Hit_536);

        // RITUAL from CheckForRitualState starts the ritual.
        State_Check_For_Ritual_State_1235.AddTransition(new TransitionComponent(hfsm_, State_Check_For_Ritual_State_1235, (int)Priterix_EventsEnum.RITUAL, null, State_Ritual_State_1237));
        // A hit during the ritual reaches Hit only with the ritual's chance: with a chance of
        // 0.25, about one 94 in four interrupts it.
        State_Ritual_State_1237.AddTransition(new TransitionComponent(hfsm_, State_Ritual_State_1237, 94, null, State_Hit_536, ritual));
        State_Ritual_State_1237.AddTransition(new TransitionComponent(hfsm_, State_Ritual_State_1237, 17, null, Corpse_Throw_562));
        // Ritual ends to AfterSummon on 46; AfterSummon's IDLE_COMPLETE hands control to Behavior.
        State_Ritual_State_1237.AddTransition(new TransitionComponent(hfsm_, State_Ritual_State_1237, 46, null, State_Ritual_State_1238));
        State_Ritual_State_1238.AddTransition(new TransitionComponent(hfsm_, State_Ritual_State_1238, (int)Priterix_EventsEnum.IDLE_COMPLETE, null, State_Behavior_535));
        State_Ritual_State_1238.AddTransition(new TransitionComponent(hfsm_, State_Ritual_State_1238, 17, null, Corpse_Throw_562));

        State_Wait_Out_of_Screen_224.AddTransition(new TransitionComponent(hfsm_, State_Wait_Out_of_Screen_224, 17, null, Corpse_Throw_562));
        // BEING_INTERRUPTED leads to Halt from RitualState, AfterSummon, Wait Out of Screen, Hit,
        // Behavior and Spawn; Halt leaves for Behavior on 46 or Corpse Throw on 17.
        State_Ritual_State_1237.AddTransition(new TransitionComponent(hfsm_, State_Ritual_State_1237, (int)Priterix_EventsEnum.BEING_INTERRUPTED, null, State_Halt_State_1239));
        State_Ritual_State_1238.AddTransition(new TransitionComponent(hfsm_, State_Ritual_State_1238, (int)Priterix_EventsEnum.BEING_INTERRUPTED, null, State_Halt_State_1239));
        State_Halt_State_1239.AddTransition(new TransitionComponent(hfsm_, State_Halt_State_1239, 46, null, State_Behavior_535));
        State_Wait_Out_of_Screen_224.AddTransition(new TransitionComponent(hfsm_, State_Wait_Out_of_Screen_224, (int)Priterix_EventsEnum.BEING_INTERRUPTED, null, State_Halt_State_1239));
        State_Hit_536.AddTransition(new TransitionComponent(hfsm_, State_Hit_536, (int)Priterix_EventsEnum.BEING_INTERRUPTED, null, State_Halt_State_1239));
        State_Behavior_535.AddTransition(new TransitionComponent(hfsm_, State_Behavior_535, (int)Priterix_EventsEnum.BEING_INTERRUPTED, null, State_Halt_State_1239));
        State_Halt_State_1239.AddTransition(new TransitionComponent(hfsm_, State_Halt_State_1239, 17, null, Corpse_Throw_562));
        // IDLE_COMPLETE from CheckForRitualState, the no-ritual case, enters Spawn.
        State_Check_For_Ritual_State_1235.AddTransition(new TransitionComponent(hfsm_, State_Check_For_Ritual_State_1235, (int)Priterix_EventsEnum.IDLE_COMPLETE, null, State_Spawn_1240));
        // Spawn goes to Behavior on either 11 or 46.
        State_Spawn_1240.AddTransition(new TransitionComponent(hfsm_, State_Spawn_1240, 11, null, State_Behavior_535));
        State_Spawn_1240.AddTransition(new TransitionComponent(hfsm_, State_Spawn_1240, 46, null, State_Behavior_535));
        State_Spawn_1240.AddTransition(new TransitionComponent(hfsm_, State_Spawn_1240, 17, null, Corpse_Throw_562));
        // Here 94 reaches Hit with no condition, unlike from Behavior or RitualState.
        State_Spawn_1240.AddTransition(new TransitionComponent(hfsm_, State_Spawn_1240, 94, null, State_Hit_536));
        State_Spawn_1240.AddTransition(new TransitionComponent(hfsm_, State_Spawn_1240, (int)Priterix_EventsEnum.BEING_INTERRUPTED, null, State_Halt_State_1239));
        State_Check_For_Ritual_State_1235.AddTransition(new TransitionComponent(hfsm_, State_Check_For_Ritual_State_1235, 17, null, Corpse_Throw_562));
        State_ROOT_0.SetParentParallelIndex(null, 0);

        // Assigned only after all children and transitions are attached.
        hfsm_.pRootState = State_ROOT_0;

        hfsm_.OnBeforeSettingHFSMState += hfsm_OnBeforeSettingHFSMState;
    }

    private void hfsm_OnBeforeSettingHFSMState(HFSM hfsm)
    {
        System.Type t = Corpse_Throw_562.GetType();
    }
}
