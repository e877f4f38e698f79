/*
 * Builds the web-throwing spider's hierarchical state machine in code. Initialization creates
 * every state, links the states into a tree under a parallel ROOT, wires the event transitions
 * between them and sets the root. Each state gets an integer id and a display name through
 * InitializeStateBasics, and each parent has exactly one child added with the flag true. Before
 * the machine's state is set, hfsm_OnBeforeSettingHFSMState copies the serialized throw effect
 * prefab handle into the Throw state by reflection.
 */
using UnityEngine;
using System;
using System.Reflection;

using ZenraRen;
using Valrarel.Handle;
using Valrarel.Utilities;
using Priterix;
using Priterix.Utilities;
using Priterix.Enemy;
using Priterix.VFX.Throw;

public class WebThrowerSpiderHFSM : HFSMComponent {
    /// <summary>
    /// Serialized here so the Throw state can receive it; it is written into that state's
    /// throw_effect_prefab_handle field by reflection.
    /// </summary>
    [SerializeField]
    private Valrarel.Handle.PrefabHandle Throw_throw_effect_prefab_handle;

    /// <summary>
    /// Kept as fields, unlike the other states, so the reflection handler can reach them after
    /// Initialization.
    /// </summary>
    private WebThrowerSpiderThrowState Throw_373;
    private EnemyCorpseThrowState Die_598;

    protected override void Initialization() {
        Transform tr = transform;

        hfsm_ = new HFSM(tr);

        // ROOT holds three children: Out of Screen, Main and Initial.
        EmptyState node1 = new EmptyState();
        node1.InitializeStateBasics(tr, hfsm_, -1, "ROOT");
        node1.AddParallel();

        EmptyState node2 = new EmptyState();
        node2.InitializeStateBasics(tr, hfsm_, 355, "Out of Screen");
        node1.AddChild(0, node2, false);

        // Main holds Hitable, where sensing and attacking happen, plus the reaction states Redo,
        // Hit, Die, Dead and Halt State.
        EnemyInScreenState node3 = new EnemyInScreenState();
        node3.InitializeStateBasics(tr, hfsm_, 356, "Main");
        node3.AddParallel();
        node1.AddChild(0, node3, false);

        EmptyState node4 = new EmptyState();
        node4.InitializeStateBasics(tr, hfsm_, 382, "Hitable");
        node4.AddParallel();
        node3.AddChild(0, node4, true);

        EnemyInSenseState node5 = new EnemyInSenseState();
        node5.InitializeStateBasics(tr, hfsm_, 358, "In Sense");
        node5.AddParallel();
        node4.AddChild(0, node5, false);

        EnemyOutOfReachState node6 = new EnemyOutOfReachState();
        node6.InitializeStateBasics(tr, hfsm_, 359, "Out of Reach");
        node6.AddParallel();
        node5.AddChild(0, node6, true);

        EnemyMoveToTargetState node7 = new EnemyMoveToTargetState();
        node7.InitializeStateBasics(tr, hfsm_, 370, "Move To Target");
        node6.AddChild(0, node7, true);

        EnemyStandState node8 = new EnemyStandState();
        node8.InitializeStateBasics(tr, hfsm_, 371, "Stand");
        node6.AddChild(0, node8, false);

        // In Reach runs an attack loop: Stand goes to Throw Start on event 46, Throw Start to
        // Throw on 11, Throw to Move Random on 11, and Move Random back to Stand on 46.
        EnemyInReachState node9 = new EnemyInReachState();
        node9.InitializeStateBasics(tr, hfsm_, 360, "In Reach");
        node9.AddParallel();
        node5.AddChild(0, node9, false);

        EnemyRandomMoveState node10 = new EnemyRandomMoveState();
        node10.InitializeStateBasics(tr, hfsm_, 372, "Move Random");
        node9.AddChild(0, node10, false);

        Throw_373 = new WebThrowerSpiderThrowState();
        Throw_373.InitializeStateBasics(tr, hfsm_, 373, "Throw");
        node9.AddChild(0, Throw_373, false);

        EnemyStandState node11 = new EnemyStandState();
        node11.InitializeStateBasics(tr, hfsm_, 374, "Stand");
        node9.AddChild(0, node11, true);

        WebThrowerSpiderThrowAttackStartState node12 = new WebThrowerSpiderThrowAttackStartState();
        node12.InitializeStateBasics(tr, hfsm_, 477, "Throw Start");
        node9.AddChild(0, node12, false);

        EnemyOutOfSenseState node13 = new EnemyOutOfSenseState();
        node13.InitializeStateBasics(tr, hfsm_, 357, "Out of Sense");
        node13.AddParallel();
        node4.AddChild(0, node13, true);

        EnemyStandState node14 = new EnemyStandState();
        node14.InitializeStateBasics(tr, hfsm_, 363, "Stand");
        node13.AddChild(0, node14, true);

        EnemyRandomMoveState node15 = new EnemyRandomMoveState();
        node15.InitializeStateBasics(tr, hfsm_, 364, "Move");
        node13.AddChild(0, node15, false);

        RedoState node16 = new RedoState();
        node16.InitializeStateBasics(tr, hfsm_, 596, "Redo");
        node3.AddChild(0, node16, false);

        EnemyHitState node17 = new EnemyHitState();
        node17.InitializeStateBasics(tr, hfsm_, 597, "Hit");
        node3.AddChild(0, node17, false);

        Die_598 = new EnemyCorpseThrowState();
        Die_598.InitializeStateBasics(tr, hfsm_, 598, "Die");
        node3.AddChild(0, Die_598, false);

        EnemyDeadState node18 = new EnemyDeadState();
        node18.InitializeStateBasics(tr, hfsm_, 660, "Dead");
        node3.AddChild(0, node18, false);

        HaltState node19 = new HaltState();
        node19.InitializeStateBasics(tr, hfsm_, 1187, "Halt State");
        node3.AddChild(0, node19, false);

        EmptyState node20 = new EmptyState();
        node20.InitializeStateBasics(tr, hfsm_, 1086, "Initial");
        node1.AddChild(0, node20, true);

        // The code given to each TransitionComponent is the event that moves the source state to
        // the target state; e.g. Out of Screen leaves for Main on 33, and both Out of Screen and
        // Main return to Initial on 75.
        node2.AddTransition(new ZenraRen.TransitionComponent(hfsm_, node2, 33, null, node3));
        node13.AddTransition(new ZenraRen.TransitionComponent(hfsm_, node13, 35, null, node5));
        // Sense and reach switch in pairs: Out of Sense and In Sense trade places on 35 and 36,
        // and Out of Reach and In Reach on 39 and 87.
        node5.AddTransition(new ZenraRen.TransitionComponent(hfsm_, node5, 36, null, node13));
        node6.AddTransition(new ZenraRen.TransitionComponent(hfsm_, node6, 39, null, node9));
        node9.AddTransition(new ZenraRen.TransitionComponent(hfsm_, node9, 87, null, node6));
        // The same code 46 toggles each Stand and Move pair back and forth.
        node14.AddTransition(new ZenraRen.TransitionComponent(hfsm_, node14, 46, null, node15));
        node15.AddTransition(new ZenraRen.TransitionComponent(hfsm_, node15, 46, null, node14));
        node7.AddTransition(new ZenraRen.TransitionComponent(hfsm_, node7, 46, null, node8));
        node8.AddTransition(new ZenraRen.TransitionComponent(hfsm_, node8, 46, null, node7));
        Throw_373.AddTransition(new ZenraRen.TransitionComponent(hfsm_, Throw_373, 11, null, node10));
        node10.AddTransition(new ZenraRen.TransitionComponent(hfsm_, node10, 46, null, node11));
        node12.AddTransition(new ZenraRen.TransitionComponent(hfsm_, node12, 11, null, Throw_373));
        node11.AddTransition(new ZenraRen.TransitionComponent(hfsm_, node11, 46, null, node12));
        node4.AddTransition(new ZenraRen.TransitionComponent(hfsm_, node4, 94, null, node17));
        // Event 94 on Hitable enters Hit. A further 94 moves Hit to Redo and Redo back to Hit, and
        // 11 returns Hit to Hitable.
        node17.AddTransition(new ZenraRen.TransitionComponent(hfsm_, node17, 94, null, node16));
        node16.AddTransition(new ZenraRen.TransitionComponent(hfsm_, node16, 94, null, node17));
        // Code 17 reaches Die from Hit, Hitable, Out of Screen and Halt State; Die has no outgoing
        // transition.
        node17.AddTransition(new ZenraRen.TransitionComponent(hfsm_, node17, 17, null, Die_598));
        node4.AddTransition(new ZenraRen.TransitionComponent(hfsm_, node4, 17, null, Die_598));
        node17.AddTransition(new ZenraRen.TransitionComponent(hfsm_, node17, 11, null, node4));
        // Initial moves to Out of Screen on code -1.
        node20.AddTransition(new ZenraRen.TransitionComponent(hfsm_, node20, -1, null, node2));
        node2.AddTransition(new ZenraRen.TransitionComponent(hfsm_, node2, 75, null, node20));
        node3.AddTransition(new ZenraRen.TransitionComponent(hfsm_, node3, 75, null, node20));
        node2.AddTransition(new ZenraRen.TransitionComponent(hfsm_, node2, 17, null, Die_598));
        // Code 132 sends Out of Screen, Hitable or Hit to Halt State, which returns to Hitable on
        // 46.
        node2.AddTransition(new ZenraRen.TransitionComponent(hfsm_, node2, 132, null, node19));
        node19.AddTransition(new ZenraRen.TransitionComponent(hfsm_, node19, 46, null, node4));
        node4.AddTransition(new ZenraRen.TransitionComponent(hfsm_, node4, 132, null, node19));
        node17.AddTransition(new ZenraRen.TransitionComponent(hfsm_, node17, 132, null, node19));
        node19.AddTransition(new ZenraRen.TransitionComponent(hfsm_, node19, 17, null, Die_598));

        node1.SetParentParallelIndex(null, 0);

        hfsm_.pRootState = node1;

        // Registered last, so the handler can rely on Throw_373 and Die_598 being set.
        hfsm_.OnBeforeSettingHFSMState += new HFSMDelegate(hfsm_OnBeforeSettingHFSMState);
    }

    void hfsm_OnBeforeSettingHFSMState(HFSM hfsm) {
        Type type;

        type = Throw_373.GetType();
        // The string must match the field name in WebThrowerSpiderThrowState; renaming that field
        // breaks this lookup.
        ReflectionUtility.GetField(type, "throw_effect_prefab_handle").SetValue(Throw_373, Throw_throw_effect_prefab_handle);

        type = Die_598.GetType();
    }
}
