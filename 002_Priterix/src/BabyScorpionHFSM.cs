/*
 * Builds the scorpion's hierarchical state machine in code and feeds fixed tuning values to its
 * melee attack state. Initialization creates every state, attaches it under a parent, adds
 * event-driven transitions between siblings, then installs Root. Each parent gets exactly one
 * child added with true; for Root that is Initial, whose Auto transition leads to Out of Screen,
 * and revealing the enemy switches to Main. Under Hitable, the sense and reach states route
 * between wandering, approaching, circling and attacking. The serialized melee settings reach the
 * attack state by reflection, through the handler attached at the end.
 */
using Valrarel;
using ZenraRen;
using Valrarel.Utilities;
using System;
using UnityEngine;
using Priterix;
using Priterix.Effect;
using Priterix.Enemy;
using Priterix.Weapon;

public class BabyScorpionHFSM : HFSMComponent
{
    #region 멤버 for 공격/공격 시작 상태 (Root/Main/Hitable/In Sense/In Reach/Attack)

    /// <summary>
    /// Settings for the melee attack state; they take effect only when
    /// hfsm_OnBeforeSettingHFSMState copies them into Melee_Attack_373.
    /// </summary>
    [SerializeField] private CircleWeaponComponent Melee_Attack_pMeleeWeapon;
    [SerializeField] private float Melee_Attack_pMoveStartSpeed;
    [SerializeField] private float Melee_Attack_pMoveStopAcceleration;
    /// <summary>
    /// Kept as a field, unlike every other state, because the reflection handler needs it after
    /// Initialization has returned.
    /// </summary>
    private EnemyAttackMeleeState Melee_Attack_373;
    #endregion

    protected override void Initialization()
    {
        Transform transform = base.transform;
        hfsm_ = new HFSM(transform);

        // Root
        //----------------------------------------------------------
        EmptyState Root = new EmptyState();
        // Every state gets the same transform and machine, plus a number and a display name.
        Root.InitializeStateBasics(transform, hfsm_, -1, "ROOT");
        Root.AddParallel();

        // Out of Screen
        //----------------------------------------------------------
        EmptyState OutOfScreen = new EmptyState();
        OutOfScreen.InitializeStateBasics(transform, hfsm_, 355, "Out of Screen");
        Root.AddChild(0, OutOfScreen, false);

        // Main
        //----------------------------------------------------------
        EnemyInScreenState Main = new EnemyInScreenState();
        Main.InitializeStateBasics(transform, hfsm_, 356, "Main");
        Main.AddParallel();
        Root.AddChild(0, Main, false);

        // Hitable
        //----------------------------------------------------------
        EmptyState Hitable = new EmptyState();
        Hitable.InitializeStateBasics(transform, hfsm_, 382, "Hitable");
        Hitable.AddParallel();
        Main.AddChild(0, Hitable, false);

        // In Sense
        //----------------------------------------------------------
        EnemyInSenseState In_Sense = new EnemyInSenseState();
        In_Sense.InitializeStateBasics(transform, hfsm_, 358, "In Sense");
        In_Sense.AddParallel();
        Hitable.AddChild(0, In_Sense, false);

        // Out of Reach
        //----------------------------------------------------------
        EnemyOutOfReachState Out_of_Reach = new EnemyOutOfReachState();
        Out_of_Reach.InitializeStateBasics(transform, hfsm_, 359, "Out of Reach");
        Out_of_Reach.AddParallel();
        // Under In Sense, Out of Reach is the child added with true, and In Reach is reached only
        // through the OnTargetEnteredToReachRegion transition.
        In_Sense.AddChild(0, Out_of_Reach, true);

        // Move To Target
        //----------------------------------------------------------
        EnemyMoveToTargetState Move_To_Target = new EnemyMoveToTargetState();
        Move_To_Target.InitializeStateBasics(transform, hfsm_, 370, "Move To Target");
        Out_of_Reach.AddChild(0, Move_To_Target, true);

        // Stand
        //----------------------------------------------------------
        EnemyStandState Stand_384 = new EnemyStandState();
        Stand_384.InitializeStateBasics(transform, hfsm_, 371, "Stand");
        Out_of_Reach.AddChild(0, Stand_384, false);

        // In Reach
        //----------------------------------------------------------
        EnemyInReachState In_Reach = new EnemyInReachState();
        In_Reach.InitializeStateBasics(transform, hfsm_, 360, "In Reach");
        In_Reach.AddParallel();
        In_Sense.AddChild(0, In_Reach, false);

        // Attack
        //----------------------------------------------------------
        Melee_Attack_373 = new EnemyAttackMeleeState();
        Melee_Attack_373.InitializeStateBasics(transform, hfsm_, 373, "Melee Attack");
        In_Reach.AddChild(0, Melee_Attack_373, false);

        // Attack Start
        //----------------------------------------------------------
        BabyScorpionAttackStartState Attack_Start = new BabyScorpionAttackStartState();
        Attack_Start.InitializeStateBasics(transform, hfsm_, 477, "Attack Start");
        // Attack Start is In Reach's flagged child. Move Around has a single incoming transition,
        // from Melee Attack, so circling only follows a finished strike.
        In_Reach.AddChild(0, Attack_Start, true);

        BabyScorpionAroundPlayerState MoveAround = new BabyScorpionAroundPlayerState();
        MoveAround.InitializeStateBasics(transform, hfsm_, 1187, "Move Around");
        In_Reach.AddChild(0, MoveAround, false);

        // Out of Sense
        //----------------------------------------------------------
        EnemyOutOfSenseState Out_of_Sense = new EnemyOutOfSenseState();
        Out_of_Sense.InitializeStateBasics(transform, hfsm_, 357, "Out of Sense");
        Out_of_Sense.AddParallel();
        // Out of Sense is Hitable's flagged child; In Sense is entered only through
        // OnTargetEnteredToSenseRegion.
        Hitable.AddChild(0, Out_of_Sense, true);

        // Stand
        //----------------------------------------------------------
        EnemyStandState Stand_401 = new EnemyStandState();
        Stand_401.InitializeStateBasics(transform, hfsm_, 363, "Stand");
        Out_of_Sense.AddChild(0, Stand_401, true);

        // Move
        //----------------------------------------------------------
        EnemyRandomMoveState Move = new EnemyRandomMoveState();
        Move.InitializeStateBasics(transform, hfsm_, 364, "Move");
        Out_of_Sense.AddChild(0, Move, false);

        // Redo
        //----------------------------------------------------------
        RedoState Redo = new RedoState();
        Redo.InitializeStateBasics(transform, hfsm_, 596, "Redo");
        // Redo only sits between repeated hits; its sole exit is OnHit back to Hit.
        Main.AddChild(0, Redo, false);

        // Hit
        //----------------------------------------------------------
        EnemyHitState Hit = new EnemyHitState();
        Hit.InitializeStateBasics(transform, hfsm_, 597, "Hit");
        Main.AddChild(0, Hit, false);

        // Corpse Throw
        //----------------------------------------------------------
        EnemyCorpseThrowState Corpse_Throw = new EnemyCorpseThrowState();
        Corpse_Throw.InitializeStateBasics(transform, hfsm_, 598, "Corpse Throw");
        Main.AddChild(0, Corpse_Throw, false);

        // Dead
        //----------------------------------------------------------
        EnemyDeadState Dead = new EnemyDeadState();
        Dead.InitializeStateBasics(transform, hfsm_, 660, "Dead");
        Main.AddChild(0, Dead, false);

        // Halt State
        //----------------------------------------------------------
        HaltState Halt_State = new HaltState();
        Halt_State.InitializeStateBasics(transform, hfsm_, 1192, "Halt State");
        Main.AddChild(0, Halt_State, false);

        // Spawn
        //----------------------------------------------------------
        EnemySpawnState Spawn = new EnemySpawnState();
        Spawn.InitializeStateBasics(transform, hfsm_, 1193, "Spawn");
        // Spawn is Main's flagged child. Its exits lead to Hitable, Hit, Corpse Throw or Halt
        // State, so the sense subtree runs only after Spawn has left.
        Main.AddChild(0, Spawn, true);

        // Initial
        //----------------------------------------------------------
        EmptyState Initial_898 = new EmptyState();
        Initial_898.InitializeStateBasics(transform, hfsm_, 1086, "Initial");
        Root.AddChild(0, Initial_898, true);

        OutOfScreen.AddTransition(new TransitionComponent(hfsm_, OutOfScreen, (int)EVENT.OnRevealed, null, Main));
        // Sense and reach transitions come in mirrored pairs, so each region's enter and leave
        // events flip between two siblings. Reach events matter only while In Sense is active,
        // since the reach states sit under it.
        Out_of_Sense.AddTransition(new TransitionComponent(hfsm_, Out_of_Sense, (int)EVENT.OnTargetEnteredToSenseRegion, null, In_Sense));
        In_Sense.AddTransition(new TransitionComponent(hfsm_, In_Sense, (int)EVENT.OnTargetLeavedFromSenseRegion, null, Out_of_Sense));
        Out_of_Reach.AddTransition(new TransitionComponent(hfsm_, Out_of_Reach, (int)EVENT.OnTargetEnteredToReachRegion, null, In_Reach));
        In_Reach.AddTransition(new TransitionComponent(hfsm_, In_Reach, (int)EVENT.OnTargetLeavedFromReachRegion, null, Out_of_Reach));
        // Both wander pairs ping-pong on the single OnRandomMoveDone event: Stand and Move outside
        // sense, Move To Target and Stand outside reach. Each completion flips to the sibling.
        Stand_401.AddTransition(new TransitionComponent(hfsm_, Stand_401, (int)EVENT.OnRandomMoveDone, null, Move));
        Move.AddTransition(new TransitionComponent(hfsm_, Move, (int)EVENT.OnRandomMoveDone, null, Stand_401));
        Move_To_Target.AddTransition(new TransitionComponent(hfsm_, Move_To_Target, (int)EVENT.OnRandomMoveDone, null, Stand_384));
        Stand_384.AddTransition(new TransitionComponent(hfsm_, Stand_384, (int)EVENT.OnRandomMoveDone, null, Move_To_Target));
        // The in-reach attack loop runs Attack Start, then Melee Attack on OnHasArrived, then Move
        // Around on OnHasArrived. Move Around returns to Attack Start when the circling state
        // pushes NotifyBabyScorpionAroundPlayerDone.
        Attack_Start.AddTransition(new TransitionComponent(hfsm_, Attack_Start, (int)EVENT.OnHasArrived, null, Melee_Attack_373));
        // A hit anywhere under Hitable goes to Hit. Further hits alternate between Hit and Redo,
        // so each new hit changes state.
        Hitable.AddTransition(new TransitionComponent(hfsm_, Hitable, (int)EVENT.OnHit, null, Hit));
        Hit.AddTransition(new TransitionComponent(hfsm_, Hit, (int)EVENT.OnHit, null, Redo));
        Redo.AddTransition(new TransitionComponent(hfsm_, Redo, (int)EVENT.OnHit, null, Hit));
        // Corpse Throw can be reached from Hit, Hitable, Out of Screen, Halt State and Spawn. It
        // has no outgoing transition of its own here, so only OnClearScreen on Main leads out of
        // it.
        Hit.AddTransition(new TransitionComponent(hfsm_, Hit, (int)EVENT.OnCorpseThrow, null, Corpse_Throw));
        Hitable.AddTransition(new TransitionComponent(hfsm_, Hitable, (int)EVENT.OnCorpseThrow, null, Corpse_Throw));
        // Hit is left for Hitable only when it pushes OnHasArrived; until then sensing and
        // attacking stay suspended.
        Hit.AddTransition(new TransitionComponent(hfsm_, Hit, (int)EVENT.OnHasArrived, null, Hitable));
        Initial_898.AddTransition(new TransitionComponent(hfsm_, Initial_898, (int)EVENT.Auto, null, OutOfScreen));
        // OnClearScreen from either Out of Screen or Main resets to Initial. Initial then follows
        // its Auto transition back to Out of Screen.
        OutOfScreen.AddTransition(new TransitionComponent(hfsm_, OutOfScreen, (int)EVENT.OnClearScreen, null, Initial_898));
        Main.AddTransition(new TransitionComponent(hfsm_, Main, (int)EVENT.OnClearScreen, null, Initial_898));
        MoveAround.AddTransition(new TransitionComponent(hfsm_, MoveAround, (int)EVENT.NotifyBabyScorpionAroundPlayerDone, null, Attack_Start));
        Melee_Attack_373.AddTransition(new TransitionComponent(hfsm_, Melee_Attack_373, (int)EVENT.OnHasArrived, null, MoveAround));
        OutOfScreen.AddTransition(new TransitionComponent(hfsm_, OutOfScreen, (int)EVENT.OnCorpseThrow, null, Corpse_Throw));
        // HaltHFSMTemprarily is accepted from Out of Screen, Hit, Hitable and Spawn.
        // UnhaltHFSMTemprarily from Halt State lands in Hitable rather than in the state that was
        // halted.
        OutOfScreen.AddTransition(new TransitionComponent(hfsm_, OutOfScreen, (int)EVENT.HaltHFSMTemprarily, null, Halt_State));
        Halt_State.AddTransition(new TransitionComponent(hfsm_, Halt_State, (int)EVENT.UnhaltHFSMTemprarily, null, Hitable));
        Hit.AddTransition(new TransitionComponent(hfsm_, Hit, (int)EVENT.HaltHFSMTemprarily, null, Halt_State));
        Halt_State.AddTransition(new TransitionComponent(hfsm_, Halt_State, (int)EVENT.OnCorpseThrow, null, Corpse_Throw));
        Hitable.AddTransition(new TransitionComponent(hfsm_, Hitable, (int)EVENT.HaltHFSMTemprarily, null, Halt_State));
        // Spawn leaves for Hitable on either UnhaltHFSMTemprarily or OnHasArrived. Hit, corpse
        // throw and halt can also cut it short.
        Spawn.AddTransition(new TransitionComponent(hfsm_, Spawn, (int)EVENT.UnhaltHFSMTemprarily, null, Hitable));
        Spawn.AddTransition(new TransitionComponent(hfsm_, Spawn, (int)EVENT.OnHasArrived, null, Hitable));
        Spawn.AddTransition(new TransitionComponent(hfsm_, Spawn, (int)EVENT.OnCorpseThrow, null, Corpse_Throw));
        Spawn.AddTransition(new TransitionComponent(hfsm_, Spawn, (int)EVENT.OnHit, null, Hit));
        Spawn.AddTransition(new TransitionComponent(hfsm_, Spawn, (int)EVENT.HaltHFSMTemprarily, null, Halt_State));
        Root.SetParentParallelIndex(null, 0);

        hfsm_.pRootState = Root;
        // The handler runs each time before the machine sets its state, so the melee fields are
        // filled before that state can run.
        hfsm_.OnBeforeSettingHFSMState += hfsm_OnBeforeSettingHFSMState;
    }

    /// <summary>
    /// Copies the four melee settings onto Melee_Attack_373 by reflection, looking members up by
    /// name on its runtime type. The name strings must match members of EnemyAttackMeleeState.
    /// pDisableHit is always set to false here, whatever else is serialized.
    /// </summary>
    void hfsm_OnBeforeSettingHFSMState(HFSM hfsm)
    {
        var state373 = Melee_Attack_373;
        {
            Type type = state373.GetType();

            ReflectionUtility.GetField(type, "pMeleeWeapon").SetValue(state373, this.Melee_Attack_pMeleeWeapon);
            ReflectionUtility.GetField(type, "pDisableHit").SetValue(state373, false);
            ReflectionUtility.GetField(type, "pMoveStartSpeed").SetValue(state373, this.Melee_Attack_pMoveStartSpeed);
            ReflectionUtility.GetField(type, "pMoveStopAcceleration").SetValue(state373, this.Melee_Attack_pMoveStopAcceleration);
        }
    }
}
