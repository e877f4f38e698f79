/*
 * Builds the spiked ball's hierarchical state machine once, in Initialization, in the same order
 * as BatHFSM: states are created and attached under a parallel root, transitions are added, then
 * the root is assigned. Off screen it uses CrawlerInitializationState. On screen, Behavior stands
 * still when nothing is sensed, moves to the player when out of reach, and alternates circling and
 * standing when in reach. Hit, Halt and Corps Throw sit beside Behavior under Main. No attack
 * state is created and nothing is injected by reflection, so no event handler is subscribed.
 */
using UnityEngine;

using ZenraRen;
using Valrarel;

public class ChainBallHFSM : HFSMComponent
{
    protected override void Initialization()
    {
        // Every state and transition below receives this transform and the single hfsm_ instance.
        Transform transform_ = this.transform;
        hfsm_ = new ZenraRen.HFSM(transform_); // HFSM

        /// ROOT
        ZenraRen.EmptyState cEmptyState_0 = new ZenraRen.EmptyState();
        cEmptyState_0.InitializeStateBasics(transform_, hfsm_, -1, "ROOT");
        
        cEmptyState_0.AddParallel();
        
        /// Out of Screen
        CrawlerInitializationState crawlerInitializeS_355 = new CrawlerInitializationState();
        crawlerInitializeS_355.InitializeStateBasics(transform_, hfsm_, 355, "Out of Screen");
        

        cEmptyState_0.AddChild(0, crawlerInitializeS_355, false);
        
        /// Main
        EnemyInScreenState enemyInScreenState_356 = new EnemyInScreenState();
        enemyInScreenState_356.InitializeStateBasics(transform_, hfsm_, 356, "Main");
        enemyInScreenState_356.AddParallel();

        cEmptyState_0.AddChild(0, enemyInScreenState_356, false);
        
        /// Behavior
        ChainBallMainBehavior mainBehavior_393 = new ChainBallMainBehavior();
        mainBehavior_393.InitializeStateBasics(transform_, hfsm_, 393, "Behavior");
        mainBehavior_393.AddParallel();

        // Behavior is a ChainBallMainBehavior, which re-enables physical damage each time it is
        // entered. That includes the returns from Hit on ECode11 and from Halt on ECode46.
        enemyInScreenState_356.AddChild(0, mainBehavior_393, true);
        
        /// Out of Sense
        EnemyOutOfSenseState enemyOutOfSenseState_357 = new EnemyOutOfSenseState();
        enemyOutOfSenseState_357.InitializeStateBasics(transform_, hfsm_, 357, "Out of Sense");
        enemyOutOfSenseState_357.AddParallel();

        mainBehavior_393.AddChild(0, enemyOutOfSenseState_357, true);
        
        /// Stand
        EnemyStandState enemyStandState_1064 = new EnemyStandState();
        enemyStandState_1064.InitializeStateBasics(transform_, hfsm_, 1064, "Stand");
        

        // While nothing is sensed the ball only stands. This Stand has no outgoing transition, so
        // it lasts until ECode35 switches Behavior to In Sense.
        enemyOutOfSenseState_357.AddChild(0, enemyStandState_1064, true);
        
        /// In Sense
        EnemyInSenseState enemyInSenseState_358 = new EnemyInSenseState();
        enemyInSenseState_358.InitializeStateBasics(transform_, hfsm_, 358, "In Sense");
        enemyInSenseState_358.AddParallel();

        mainBehavior_393.AddChild(0, enemyInSenseState_358, false);
        
        /// Out of Reach
        EnemyOutOfReachState enemyOutOfReachState_359 = new EnemyOutOfReachState();
        enemyOutOfReachState_359.InitializeStateBasics(transform_, hfsm_, 359, "Out of Reach");
        enemyOutOfReachState_359.AddParallel();

        enemyInSenseState_358.AddChild(0, enemyOutOfReachState_359, true);
        
        /// Move to Player
        EnemyMoveToPlayerState enemyToPlayerS_1066 = new EnemyMoveToPlayerState();
        enemyToPlayerS_1066.InitializeStateBasics(transform_, hfsm_, 1066, "Move to Player");
        

        // Out of Reach holds only Move to Player. That state's ECode46 transition goes straight to
        // In Reach, its parent's sibling, and In Reach returns to Out of Reach on ECode87.
        enemyOutOfReachState_359.AddChild(0, enemyToPlayerS_1066, true);
        
        /// In Reach
        EnemyInReachState enemyInReachState_360 = new EnemyInReachState();
        enemyInReachState_360.InitializeStateBasics(transform_, hfsm_, 360, "In Reach");
        enemyInReachState_360.AddParallel();

        enemyInSenseState_358.AddChild(0, enemyInReachState_360, false);
        
        /// Move Around Player
        EnemyMoveAroundPlayerState enemyMoveAroundPlayerState_1067 = new EnemyMoveAroundPlayerState();
        enemyMoveAroundPlayerState_1067.InitializeStateBasics(transform_, hfsm_, 1067, "Move Around Player");
        

        // In Reach alternates Move Around Player and Stand on ECode46. It starts with Move Around
        // Player, the child added with true.
        enemyInReachState_360.AddChild(0, enemyMoveAroundPlayerState_1067, true);
        
        /// Stand
        EnemyStandState enemyStandState_1068 = new EnemyStandState();
        enemyStandState_1068.InitializeStateBasics(transform_, hfsm_, 1068, "Stand");
        

        enemyInReachState_360.AddChild(0, enemyStandState_1068, false);
        
        /// Hit
        EnemyHitState hitState_573 = new EnemyHitState();
        hitState_573.InitializeStateBasics(transform_, hfsm_, 573, "Hit");
        

        // Hit, Hit Redo, Dead, Halt and Corps Throw are siblings of Behavior under Main. Entering
        // any of them leaves the sensing subtree.
        enemyInScreenState_356.AddChild(0, hitState_573, false);
        
        /// Hit Redo
        RedoState cEmptyState_574 = new RedoState();
        cEmptyState_574.InitializeStateBasics(transform_, hfsm_, 574, "Hit Redo");
        

        // ECode94 in Hit moves to Hit Redo, and ECode94 in Hit Redo moves back to Hit. A repeated
        // ECode94 therefore re-enters Hit.
        enemyInScreenState_356.AddChild(0, cEmptyState_574, false);
        
        /// Dead
        EnemyDeadState enemyDeadState_657 = new EnemyDeadState();
        enemyDeadState_657.InitializeStateBasics(transform_, hfsm_, 657, "Dead");
        

        enemyInScreenState_356.AddChild(0, enemyDeadState_657, false);
        
        /// Halt
        HaltState ene_halt_1173 = new HaltState();
        ene_halt_1173.InitializeStateBasics(transform_, hfsm_, 1173, "Halt");
        

        // Halt is reached on ECode132 from Behavior, Hit or Out of Screen. It returns to Behavior
        // on ECode46 and goes to Corps Throw on ECode17.
        enemyInScreenState_356.AddChild(0, ene_halt_1173, false);
        
        /// Corps Throw
        EnemyCorpseThrowState eneCorpsT_1174 = new EnemyCorpseThrowState();
        eneCorpsT_1174.InitializeStateBasics(transform_, hfsm_, 1174, "Corps Throw");
        

        // Corps Throw is reached on ECode17 from Behavior, Hit, Halt or Out of Screen.
        enemyInScreenState_356.AddChild(0, eneCorpsT_1174, false);
        
        /// Initial
        ZenraRen.EmptyState cEmptyState_1072 = new ZenraRen.EmptyState();
        cEmptyState_1072.InitializeStateBasics(transform_, hfsm_, 1072, "Initial");
        

        // Initial is the root's child added with true. A transition keyed to -1 leads from it to
        // Out of Screen, and ECode75 from Main or Out of Screen returns here.
        cEmptyState_0.AddChild(0, cEmptyState_1072, true);

        /// Transition
        crawlerInitializeS_355.AddTransition(new TransitionComponent(hfsm_, crawlerInitializeS_355, (int)Valrarel.EventCode.ECode33, null, enemyInScreenState_356));

        /// Transition
        hitState_573.AddTransition(new TransitionComponent(hfsm_, hitState_573, (int)Valrarel.EventCode.ECode94, null, cEmptyState_574));

        /// Transition
        cEmptyState_574.AddTransition(new TransitionComponent(hfsm_, cEmptyState_574, (int)Valrarel.EventCode.ECode94, null, hitState_573));

        /// Transition
        ZenraRen.ICondition[] hitConditions_94 = new ZenraRen.ICondition[1];
        // As in BatHFSM, this is the only conditional transition. EnemyHitCondition is initialized
        // with Behavior as the source and Hit as the target, and is consulted when ECode94 arrives
        // in Behavior.
        hitConditions_94[0] = new EnemyHitCondition();
        hitConditions_94[0].Initialize(transform_, mainBehavior_393, hitState_573);
        mainBehavior_393.AddTransition(new TransitionComponent(hfsm_, mainBehavior_393, (int)Valrarel.EventCode.ECode94, null, hitState_573, hitConditions_94));

        /// Transition
        enemyOutOfSenseState_357.AddTransition(new TransitionComponent(hfsm_, enemyOutOfSenseState_357, (int)Valrarel.EventCode.ECode35, null, enemyInSenseState_358));

        /// Transition
        enemyToPlayerS_1066.AddTransition(new TransitionComponent(hfsm_, enemyToPlayerS_1066, (int)Valrarel.EventCode.ECode46, null, enemyInReachState_360));

        /// Transition
        enemyMoveAroundPlayerState_1067.AddTransition(new TransitionComponent(hfsm_, enemyMoveAroundPlayerState_1067, (int)Valrarel.EventCode.ECode46, null, enemyStandState_1068));

        /// Transition
        enemyStandState_1068.AddTransition(new TransitionComponent(hfsm_, enemyStandState_1068, (int)Valrarel.EventCode.ECode46, null, enemyMoveAroundPlayerState_1067));

        /// Transition
        enemyInReachState_360.AddTransition(new TransitionComponent(hfsm_, enemyInReachState_360, (int)Valrarel.EventCode.ECode87, null, enemyOutOfReachState_359));

        /// Transition
        hitState_573.AddTransition(new TransitionComponent(hfsm_, hitState_573, (int)Valrarel.EventCode.ECode11, null, mainBehavior_393));

        /// Transition
        cEmptyState_1072.AddTransition(new TransitionComponent(hfsm_, cEmptyState_1072, -1, null, crawlerInitializeS_355));

        /// Transition
        enemyInScreenState_356.AddTransition(new TransitionComponent(hfsm_, enemyInScreenState_356, (int)Valrarel.EventCode.ECode75, null, cEmptyState_1072));

        /// Transition
        crawlerInitializeS_355.AddTransition(new TransitionComponent(hfsm_, crawlerInitializeS_355, (int)Valrarel.EventCode.ECode75, null, cEmptyState_1072));

        /// Transition
        hitState_573.AddTransition(new TransitionComponent(hfsm_, hitState_573, (int)Valrarel.EventCode.ECode17, null, eneCorpsT_1174));

        /// Transition
        ene_halt_1173.AddTransition(new TransitionComponent(hfsm_, ene_halt_1173, (int)Valrarel.EventCode.ECode17, null, eneCorpsT_1174));

        /// Transition
        mainBehavior_393.AddTransition(new TransitionComponent(hfsm_, mainBehavior_393, (int)Valrarel.EventCode.ECode17, null, eneCorpsT_1174));

        /// Transition
        crawlerInitializeS_355.AddTransition(new TransitionComponent(hfsm_, crawlerInitializeS_355, (int)Valrarel.EventCode.ECode17, null, eneCorpsT_1174));

        /// Transition
        mainBehavior_393.AddTransition(new TransitionComponent(hfsm_, mainBehavior_393, (int)Valrarel.EventCode.ECode132, null, ene_halt_1173));

        /// Transition
        hitState_573.AddTransition(new TransitionComponent(hfsm_, hitState_573, (int)Valrarel.EventCode.ECode132, null, ene_halt_1173));

        /// Transition
        crawlerInitializeS_355.AddTransition(new TransitionComponent(hfsm_, crawlerInitializeS_355, (int)Valrarel.EventCode.ECode132, null, ene_halt_1173));

        /// Transition
        ene_halt_1173.AddTransition(new TransitionComponent(hfsm_, ene_halt_1173, (int)Valrarel.EventCode.ECode46, null, mainBehavior_393));

        /// Transition
        enemyInSenseState_358.AddTransition(new TransitionComponent(hfsm_, enemyInSenseState_358, (int)Valrarel.EventCode.ECode36, null, enemyOutOfSenseState_357));

        
        // Null is passed because the root has no parent. Index 0 is the index every AddChild call
        // here uses.
        cEmptyState_0.SetParentParallelIndex(null, 0);
        // Assigned only after every state and transition above exists; hfsm_ has no root before
        // this point.
        hfsm_.pRootState = cEmptyState_0;
    }
}
