/*
 * Builds a small test state machine: a ROOT state with one parallel branch holding two empty
 * states, ids 106 and 107, and a transition from 106 to 107. The root is handed to hfsm_ only
 * after its children and transition are wired.
 */
using UnityEngine;
using ZenraRen;
using Valrarel.Handle;

public class TestHFSM : HFSMComponent {
	protected override void Initialization() {
		var current_transform = transform;
		hfsm_ = new HFSM(current_transform);

		var root_state = new EmptyState();
		root_state.InitializeStateBasics(current_transform, hfsm_, -1, "ROOT");
		root_state.AddParallel();

		var state1 = new EmptyState();
		state1.InitializeStateBasics(current_transform, hfsm_, 106, "State106");
		root_state.AddChild(0, state1);

		var state2 = new EmptyState();
		state2.InitializeStateBasics(current_transform, hfsm_, 107, "State107");
		root_state.AddChild(0, state2, false);

		state1.AddTransition(new TransitionComponent(hfsm_, state1, 0, null, state2));

		root_state.SetParentParallelIndex(null, 0);

		hfsm_.pRootState = root_state;
	}
}
