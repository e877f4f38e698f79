/*
 * Builds the flying enemy's hierarchical state machine once, inside Initialization. Every state is
 * created, given this transform, the shared hfsm_, a numeric id and a display name, and attached
 * under a parallel root. Only after the whole tree exists are the event-keyed transitions
 * registered on their source states. The attack state and the corpse-throw state are kept in
 * fields. When hfsm_ raises OnBeforeSettingHFSMState, the inspector-set attack tuning is copied
 * into the attack state by reflection. The root is handed to hfsm_ last, after every state and
 * transition is in place.
 */
using UnityEngine;

using Valrarel.Utilities;
using ZenraRen;
using Valrarel;

public class BatHFSM : HFSMComponent
{
#pragma warning disable 0649
    /// <summary>
    /// The four Attack_ fields are read only by hfsm_OnBeforeSettingHFSMState. It copies each one
    /// into the BatAttackState field with the same name minus the Attack_ prefix, so
    /// Attack_pDisableHit feeds pDisableHit.
    /// </summary>
    [SerializeField]
    private Priterix.Weapon.CircleWeaponComponent Attack_pMeleeWeapon;
    [SerializeField]
    private bool Attack_pDisableHit;
    [SerializeField]
    private float Attack_pMoveStartSpeed;
    [SerializeField]
    private float Attack_pMoveStopAcceleration;

#pragma warning restore 0649
    /// <summary>
    /// Holds the attack state instance that sits in the tree, so the event handler can reach it
    /// after Initialization has returned. It is null until Initialization assigns it.
    /// </summary>
    private BatAttackState Attack_280;
    private EnemyCorpseThrowState Corpse_Throw_565;


    /// <summary>
    /// States are created and attached first, and transitions are added afterwards, so every
    /// transition target already exists in the tree. Every AddChild call uses index 0, and a parent
    /// calls AddParallel once before its first child. Within each parent exactly one child is added
    /// with true.
    /// </summary>
    protected override void Initialization()
    {
        Transform transform_ = this.transform;
        // One HFSM instance is shared by every state and transition below. It is passed to each
        // InitializeStateBasics and TransitionComponent call.
        hfsm_ = new ZenraRen.HFSM(transform_); // HFSM

        /// ROOT
        ZenraRen.EmptyState cEmptyState_0 = new ZenraRen.EmptyState();
        // The root takes id -1. Every other state takes the number that also ends its local
        // variable name.
        cEmptyState_0.InitializeStateBasics(transform_, hfsm_, -1, "ROOT");
        
        cEmptyState_0.AddParallel();
        
        /// Out of Screen
        EnemyRandomMoveState enemyRandomMoveState_224 = new EnemyRandomMoveState();
        enemyRandomMoveState_224.InitializeStateBasics(transform_, hfsm_, 224, "Out of Screen");
        

        // Out of Screen, Main and Initial all hang directly off the root, and Initial is the one
        // added with true. Out of Screen registers its own ECode17, ECode75 and ECode132
        // transitions because, as a sibling of Main, it is not covered by those on Behavior or
        // Main.
        cEmptyState_0.AddChild(0, enemyRandomMoveState_224, false);
        
        /// Main
        EnemyInScreenState enemyInScreenState_225 = new EnemyInScreenState();
        enemyInScreenState_225.InitializeStateBasics(transform_, hfsm_, 225, "Main");
        enemyInScreenState_225.AddParallel();

        // Main enters from Out of Screen on ECode33 and returns to Initial on ECode75.
        cEmptyState_0.AddChild(0, enemyInScreenState_225, false);
        
        /// Behavior
        ZenraRen.EmptyState cEmptyState_440 = new ZenraRen.EmptyState();
        cEmptyState_440.InitializeStateBasics(transform_, hfsm_, 440, "Behavior");
        cEmptyState_440.AddParallel();

        // Behavior is Main's child added with true. Hit, Hit Redo, Corpse Throw, Dead and Halt are
        // its siblings under Main. A transition out of Behavior therefore leaves the whole sensing
        // and attack subtree at once.
        enemyInScreenState_225.AddChild(0, cEmptyState_440, true);
        
        /// Out of Sense
        EnemyOutOfSenseState enemyOutOfSenseState_441 = new EnemyOutOfSenseState();
        enemyOutOfSenseState_441.InitializeStateBasics(transform_, hfsm_, 441, "Out of Sense");
        enemyOutOfSenseState_441.AddParallel();

        // Out of Sense moves to In Sense on ECode35, and In Sense moves back on ECode36.
        cEmptyState_440.AddChild(0, enemyOutOfSenseState_441, true);
        
        /// Random Move
        EnemyRandomMoveState enemyRandomMoveState_443 = new EnemyRandomMoveState();
        enemyRandomMoveState_443.InitializeStateBasics(transform_, hfsm_, 443, "Random Move");
        

        enemyOutOfSenseState_441.AddChild(0, enemyRandomMoveState_443, true);
        
        /// Redo
        ZenraRen.EmptyState cEmptyState_444 = new ZenraRen.EmptyState();
        cEmptyState_444.InitializeStateBasics(transform_, hfsm_, 444, "Redo");
        

        // Redo exists so Random Move can restart. Random Move goes to Redo on ECode46, and Redo
        // returns to Random Move through a transition keyed to -1 instead of an EventCode.
        enemyOutOfSenseState_441.AddChild(0, cEmptyState_444, false);
        
        /// In Sense
        EnemyInSenseState enemyInSenseState_442 = new EnemyInSenseState();
        enemyInSenseState_442.InitializeStateBasics(transform_, hfsm_, 442, "In Sense");
        enemyInSenseState_442.AddParallel();

        cEmptyState_440.AddChild(0, enemyInSenseState_442, false);
        
        /// In Reach
        EnemyInReachState enemyInReachState_288 = new EnemyInReachState();
        enemyInReachState_288.InitializeStateBasics(transform_, hfsm_, 288, "In Reach");
        enemyInReachState_288.AddParallel();

        // Out of Reach moves to In Reach on ECode39, and In Reach falls back to Out of Reach on
        // ECode87.
        enemyInSenseState_442.AddChild(0, enemyInReachState_288, false);
        
        /// Attack
        BatAttackState attackState_280 = new BatAttackState();
        attackState_280.InitializeStateBasics(transform_, hfsm_, 280, "Attack");
        // Stored so hfsm_OnBeforeSettingHFSMState can later inject the serialized attack settings
        // into this exact instance.
        Attack_280 = attackState_280;

        // In Reach runs a cycle that starts at the Random Move added with true. The order is
        // Random Move 1113, Move Around Player, Stand 1218, Attack Start, Attack, Attack End,
        // Stand 1219, then back to Random Move. Each step fires on ECode46, except Attack Start to
        // Attack, which fires on ECode11.
        enemyInReachState_288.AddChild(0, attackState_280, false);
        
        /// Attack Start
        BatAttackStartState startState_279 = new BatAttackStartState();
        startState_279.InitializeStateBasics(transform_, hfsm_, 279, "Attack Start");
        

        enemyInReachState_288.AddChild(0, startState_279, false);
        
        /// Attack End
        BatAttackEndState stopState_354 = new BatAttackEndState();
        stopState_354.InitializeStateBasics(transform_, hfsm_, 354, "Attack End");
        

        enemyInReachState_288.AddChild(0, stopState_354, false);
        
        /// Random Move
        BatRandomMoveState batRandomMoveState_1113 = new BatRandomMoveState();
        batRandomMoveState_1113.InitializeStateBasics(transform_, hfsm_, 1113, "Random Move");
        

        enemyInReachState_288.AddChild(0, batRandomMoveState_1113, true);
        
        /// Move Around Player
        BatMoveAroundPlayerState enemyMoveAroundPlayerState_1116 = new BatMoveAroundPlayerState();
        enemyMoveAroundPlayerState_1116.InitializeStateBasics(transform_, hfsm_, 1116, "Move Around Player");
        

        enemyInReachState_288.AddChild(0, enemyMoveAroundPlayerState_1116, false);
        
        /// Stand
        EnemyStandState enemyStandState_1218 = new EnemyStandState();
        enemyStandState_1218.InitializeStateBasics(transform_, hfsm_, 1218, "Stand");
        

        // Transitions are attached per state object, so the two Stand instances can lead to
        // different places. Stand 1218 goes on to Attack Start.
        enemyInReachState_288.AddChild(0, enemyStandState_1218, false);
        
        /// Stand
        EnemyStandState enemyStandState_1219 = new EnemyStandState();
        enemyStandState_1219.InitializeStateBasics(transform_, hfsm_, 1219, "Stand");
        

        // Stand 1219 follows Attack End and leads back to Random Move 1113, closing the attack
        // cycle.
        enemyInReachState_288.AddChild(0, enemyStandState_1219, false);
        
        /// Out of Reach
        EnemyOutOfReachState enemyOutOfReachState_445 = new EnemyOutOfReachState();
        enemyOutOfReachState_445.InitializeStateBasics(transform_, hfsm_, 445, "Out of Reach");
        enemyOutOfReachState_445.AddParallel();

        // Out of Reach is In Sense's child added with true. When the target is first sensed, Out
        // of Reach is used before In Reach.
        enemyInSenseState_442.AddChild(0, enemyOutOfReachState_445, true);
        
        /// Random Move
        BatRandomMoveState batRandomMoveState_446 = new BatRandomMoveState();
        batRandomMoveState_446.InitializeStateBasics(transform_, hfsm_, 446, "Random Move");
        

        // Out of Reach alternates between this Random Move and Move To Target on ECode46. It
        // starts with Move To Target, the child added with true.
        enemyOutOfReachState_445.AddChild(0, batRandomMoveState_446, false);
        
        /// Move To Target
        EnemyMoveToTargetState enemyMoveToTargetState_1092 = new EnemyMoveToTargetState();
        enemyMoveToTargetState_1092.InitializeStateBasics(transform_, hfsm_, 1092, "Move To Target");
        

        enemyOutOfReachState_445.AddChild(0, enemyMoveToTargetState_1092, true);
        
        /// Hit
        EnemyHitState hitState_544 = new EnemyHitState();
        hitState_544.InitializeStateBasics(transform_, hfsm_, 544, "Hit");
        

        // Hit is entered from Behavior on ECode94 through the conditional transition below, and
        // returns to Behavior on ECode11.
        enemyInScreenState_225.AddChild(0, hitState_544, false);
        
        /// Hit Redo
        RedoState cEmptyState_564 = new RedoState();
        cEmptyState_564.InitializeStateBasics(transform_, hfsm_, 564, "Hit Redo");
        

        // ECode94 in Hit moves to Hit Redo, and ECode94 in Hit Redo moves back to Hit. A repeated
        // ECode94 while in Hit therefore passes through this state and enters Hit again.
        enemyInScreenState_225.AddChild(0, cEmptyState_564, false);
        
        /// Corpse Throw
        EnemyCorpseThrowState eneCorpse_Throw_565 = new EnemyCorpseThrowState();
        eneCorpse_Throw_565.InitializeStateBasics(transform_, hfsm_, 565, "Corpse Throw");
        // Kept in a field like the attack state, though the handler does nothing with it beyond
        // reading its type.
        Corpse_Throw_565 = eneCorpse_Throw_565;

        // Corpse Throw is reached on ECode17 from Behavior, Hit, Halt or Out of Screen.
        enemyInScreenState_225.AddChild(0, eneCorpse_Throw_565, false);
        
        /// Dead
        EnemyDeadState enemyDeadState_656 = new EnemyDeadState();
        enemyDeadState_656.InitializeStateBasics(transform_, hfsm_, 656, "Dead");
        

        enemyInScreenState_225.AddChild(0, enemyDeadState_656, false);
        
        /// Halt State
        HaltState eneHalt_1217 = new HaltState();
        eneHalt_1217.InitializeStateBasics(transform_, hfsm_, 1217, "Halt State");
        

        // Halt is reached on ECode132 from Behavior, Hit or Out of Screen. It returns to Behavior
        // on ECode46 and goes to Corpse Throw on ECode17.
        enemyInScreenState_225.AddChild(0, eneHalt_1217, false);
        
        /// Initial
        ZenraRen.EmptyState cEmptyState_1071 = new ZenraRen.EmptyState();
        cEmptyState_1071.InitializeStateBasics(transform_, hfsm_, 1071, "Initial");
        

        // Initial leads to Out of Screen through a transition keyed to -1. ECode75 from Main or
        // Out of Screen brings the machine back here.
        cEmptyState_0.AddChild(0, cEmptyState_1071, true);

        /// Transition
        enemyRandomMoveState_224.AddTransition(new TransitionComponent(hfsm_, enemyRandomMoveState_224, (int)Valrarel.EventCode.ECode33, null, enemyInScreenState_225));

        /// Transition
        startState_279.AddTransition(new TransitionComponent(hfsm_, startState_279, (int)Valrarel.EventCode.ECode11, null, attackState_280));

        /// Transition
        attackState_280.AddTransition(new TransitionComponent(hfsm_, attackState_280, (int)Valrarel.EventCode.ECode46, null, stopState_354));

        /// Transition
        enemyRandomMoveState_443.AddTransition(new TransitionComponent(hfsm_, enemyRandomMoveState_443, (int)Valrarel.EventCode.ECode46, null, cEmptyState_444));

        /// Transition
        cEmptyState_444.AddTransition(new TransitionComponent(hfsm_, cEmptyState_444, -1, null, enemyRandomMoveState_443));

        /// Transition
        enemyOutOfSenseState_441.AddTransition(new TransitionComponent(hfsm_, enemyOutOfSenseState_441, (int)Valrarel.EventCode.ECode35, null, enemyInSenseState_442));

        /// Transition
        enemyInSenseState_442.AddTransition(new TransitionComponent(hfsm_, enemyInSenseState_442, (int)Valrarel.EventCode.ECode36, null, enemyOutOfSenseState_441));

        /// Transition
        enemyOutOfReachState_445.AddTransition(new TransitionComponent(hfsm_, enemyOutOfReachState_445, (int)Valrarel.EventCode.ECode39, null, enemyInReachState_288));

        /// Transition
        enemyInReachState_288.AddTransition(new TransitionComponent(hfsm_, enemyInReachState_288, (int)Valrarel.EventCode.ECode87, null, enemyOutOfReachState_445));

        /// Transition
        ZenraRen.ICondition[] hitConditions_94 = new ZenraRen.ICondition[1];
        // This is the only transition in the file that carries a condition array. ECode94 alone is
        // not enough; EnemyHitCondition is consulted as well.
        hitConditions_94[0] = new EnemyHitCondition();
        // The condition is initialized with the same source state (Behavior) and target state
        // (Hit) that the transition below uses.
        hitConditions_94[0].Initialize(transform_, cEmptyState_440, hitState_544);
        cEmptyState_440.AddTransition(new TransitionComponent(hfsm_, cEmptyState_440, (int)Valrarel.EventCode.ECode94, null, hitState_544, hitConditions_94));

        /// Transition
        hitState_544.AddTransition(new TransitionComponent(hfsm_, hitState_544, (int)Valrarel.EventCode.ECode11, null, cEmptyState_440));

        /// Transition
        hitState_544.AddTransition(new TransitionComponent(hfsm_, hitState_544, (int)Valrarel.EventCode.ECode94, null, cEmptyState_564));

        /// Transition
        cEmptyState_564.AddTransition(new TransitionComponent(hfsm_, cEmptyState_564, (int)Valrarel.EventCode.ECode94, null, hitState_544));

        /// Transition
        hitState_544.AddTransition(new TransitionComponent(hfsm_, hitState_544, (int)Valrarel.EventCode.ECode17, null, eneCorpse_Throw_565));

        /// Transition
        cEmptyState_440.AddTransition(new TransitionComponent(hfsm_, cEmptyState_440, (int)Valrarel.EventCode.ECode17, null, eneCorpse_Throw_565));

        /// Transition
        cEmptyState_1071.AddTransition(new TransitionComponent(hfsm_, cEmptyState_1071, -1, null, enemyRandomMoveState_224));

        /// Transition
        enemyInScreenState_225.AddTransition(new TransitionComponent(hfsm_, enemyInScreenState_225, (int)Valrarel.EventCode.ECode75, null, cEmptyState_1071));

        /// Transition
        enemyRandomMoveState_224.AddTransition(new TransitionComponent(hfsm_, enemyRandomMoveState_224, (int)Valrarel.EventCode.ECode75, null, cEmptyState_1071));

        /// Transition
        batRandomMoveState_446.AddTransition(new TransitionComponent(hfsm_, batRandomMoveState_446, (int)Valrarel.EventCode.ECode46, null, enemyMoveToTargetState_1092));

        /// Transition
        enemyMoveToTargetState_1092.AddTransition(new TransitionComponent(hfsm_, enemyMoveToTargetState_1092, (int)Valrarel.EventCode.ECode46, null, batRandomMoveState_446));

        /// Transition
        enemyRandomMoveState_224.AddTransition(new TransitionComponent(hfsm_, enemyRandomMoveState_224, (int)Valrarel.EventCode.ECode17, null, eneCorpse_Throw_565));

        /// Transition
        hitState_544.AddTransition(new TransitionComponent(hfsm_, hitState_544, (int)Valrarel.EventCode.ECode132, null, eneHalt_1217));

        /// Transition
        cEmptyState_440.AddTransition(new TransitionComponent(hfsm_, cEmptyState_440, (int)Valrarel.EventCode.ECode132, null, eneHalt_1217));

        /// Transition
        eneHalt_1217.AddTransition(new TransitionComponent(hfsm_, eneHalt_1217, (int)Valrarel.EventCode.ECode17, null, eneCorpse_Throw_565));

        /// Transition
        eneHalt_1217.AddTransition(new TransitionComponent(hfsm_, eneHalt_1217, (int)Valrarel.EventCode.ECode46, null, cEmptyState_440));

        /// Transition
        enemyRandomMoveState_224.AddTransition(new TransitionComponent(hfsm_, enemyRandomMoveState_224, (int)Valrarel.EventCode.ECode132, null, eneHalt_1217));

        /// Transition
        batRandomMoveState_1113.AddTransition(new TransitionComponent(hfsm_, batRandomMoveState_1113, (int)Valrarel.EventCode.ECode46, null, enemyMoveAroundPlayerState_1116));

        /// Transition
        enemyMoveAroundPlayerState_1116.AddTransition(new TransitionComponent(hfsm_, enemyMoveAroundPlayerState_1116, (int)Valrarel.EventCode.ECode46, null, enemyStandState_1218));

        /// Transition
        enemyStandState_1218.AddTransition(new TransitionComponent(hfsm_, enemyStandState_1218, (int)Valrarel.EventCode.ECode46, null, startState_279));

        /// Transition
        stopState_354.AddTransition(new TransitionComponent(hfsm_, stopState_354, (int)Valrarel.EventCode.ECode46, null, enemyStandState_1219));

        /// Transition
        enemyStandState_1219.AddTransition(new TransitionComponent(hfsm_, enemyStandState_1219, (int)Valrarel.EventCode.ECode46, null, batRandomMoveState_1113));

        
        // Null is passed because the root has no parent state. Index 0 matches the index every
        // AddChild call in this tree uses.
        cEmptyState_0.SetParentParallelIndex(null, 0);
        // hfsm_ has no root until this point, which is after every state and transition above is
        // complete.
        hfsm_.pRootState = cEmptyState_0;
        // The handler dereferences Attack_280, so this subscription must stay after the attack
        // state is created and stored.
        hfsm_.OnBeforeSettingHFSMState+=hfsm_OnBeforeSettingHFSMState;
    }
    
    /// <summary>
    /// Each time hfsm_ raises the event, the four serialized Attack_ values are copied into the
    /// attack state through ReflectionUtility.GetField. The string names must match
    /// BatAttackState's field names exactly, so renaming either side breaks the copy.
    /// </summary>
    private void hfsm_OnBeforeSettingHFSMState(ZenraRen.HFSM hfsm)
    {
        // GetType returns the runtime type of the stored instance, BatAttackState, so the fields
        // are looked up on that class.
        System.Type type = this.Attack_280.GetType();
        ReflectionUtility.GetField(type, "pMeleeWeapon").SetValue(this.Attack_280, this.Attack_pMeleeWeapon);
        ReflectionUtility.GetField(type, "pDisableHit").SetValue(this.Attack_280, this.Attack_pDisableHit);
        ReflectionUtility.GetField(type, "pMoveStartSpeed").SetValue(this.Attack_280, this.Attack_pMoveStartSpeed);
        ReflectionUtility.GetField(type, "pMoveStopAcceleration").SetValue(this.Attack_280, this.Attack_pMoveStopAcceleration);
        type = this.Corpse_Throw_565.GetType();
        
    }
}
