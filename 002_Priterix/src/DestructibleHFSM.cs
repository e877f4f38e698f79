/*
 * Builds the hierarchical state machine for a destructible object. ROOT is a parallel state
 * holding Initial and the parallel State323, which in turn holds Idle and Die. Initial moves to
 * State323 on event -1, State323 returns to Initial on event 75, and Idle moves to Die on event
 * 17. Destructible pushes 75 when it is acquired and 17 when it dies, so a death leads into
 * DestructibleDieState.
 */
using UnityEngine;
using ZenraRen;

public class DestructibleHFSM : HFSMComponent
{
    protected override void Initialization()
    {
        var hfsmTransform = transform;

        // The HFSM is created before any state because every InitializeStateBasics call takes it.
        hfsm_ = new HFSM(hfsmTransform);

        //ROOT//////////////////////////////////////
        State ROOT_state = new EmptyState();
        ROOT_state.pIsLogEnabled = false;
            ROOT_state.InitializeStateBasics(hfsmTransform, hfsm_, 
                -1, "ROOT");
        ROOT_state.AddParallel();
        //////////////////////////////////////////


        //PARALLEL///////////////////////////////////
        EmptyState State323_state = new EmptyState();
            State323_state.InitializeStateBasics(hfsmTransform, hfsm_, 
                323, "State323");
        State323_state.AddParallel();
        //////////////////////////////////////////

        //DIE//////////////////////////////////
            var Die_state = new DestructibleDieState();
                Die_state.InitializeStateBasics(hfsmTransform,hfsm_, 
                    322, "Die");
        State323_state.AddChild(0, Die_state, false);
        //////////////////////////////////////////


        //IDLE//////////////////////////////////
        EmptyState Idle_state = new EmptyState();
        Idle_state.InitializeStateBasics(hfsmTransform, hfsm_, 
            320, "Idle");
        State323_state.AddChild(0, Idle_state, true);
        ROOT_state.AddChild(0, State323_state, false);
        //////////////////////////////////////////


        //INITIAL//////////////////////////////////
        EmptyState Initial_state = new EmptyState();
        Initial_state.InitializeStateBasics(hfsmTransform, hfsm_, 
            324, "Initial");
        ROOT_state.AddChild(0, Initial_state, true);

        Initial_state.AddTransition(new TransitionComponent(hfsm_, Initial_state,
            -1, null,
            State323_state));

        State323_state.AddTransition(new TransitionComponent(hfsm_, State323_state,
            75, null,
            Initial_state));

        Idle_state.AddTransition(new TransitionComponent(hfsm_, Idle_state,
            17, null,
            Die_state));

        //////////////////////////////////////////

        ROOT_state.SetParentParallelIndex(null, 0);

        // The root is assigned only after the whole tree and its transitions are built.
        hfsm_.pRootState = ROOT_state;
    }
}
