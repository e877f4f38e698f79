/*
 * Base node of a hierarchical state machine. Each state has parallel regions (pChildren), each a
 * list of child states, with one active child and one initial-child index per region, kept in step
 * by AddParallel. Transitions are registered per state, and CheckEvent returns the first one whose
 * event code and conditions match. Do* wrappers call the virtual hooks with optional logging, and
 * PreEnter and PreExit update the parent's active-child slot. The path builders do an iterative
 * pre-order walk using per-state scratch fields instead of a stack. The tree must be built with
 * AddParallel before AddChild, then linked with SetParentParallelIndex.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using ZenraRen;
using Valrarel.Collection;

namespace ZenraRen
{
	public abstract class State : IEventable
	{

        /// <summary>
        /// Indices into transitions_ of transitions whose event code is -1, meaning they need no
        /// event.
        /// </summary>
        private List<int> event_free_transitions_indices_;
		private List<TransitionComponent> transitions_;
		private int entering_event_code_;
		private object entering_event_sender_;
		private object[] entering_event_parameters_;
		/// <summary>
		/// Set by DoEnter and cleared after BeforeFirstUpdate, so that hook runs once per entry.
		/// </summary>
		private bool is_first_update_;
		/// <summary>
		/// One entry per region, -1 until AddChild marks an initial child for it.
		/// </summary>
		private List<int> initial_child_indices_;
		/// <summary>
		/// The region of the parent that holds this state, used to address the parent's
		/// active-child slot; -1 until SetParentParallelIndex runs.
		/// </summary>
		private int parallel_index_in_parent_;
		/// <summary>
		/// Walk scratch: the region currently being descended, -1 before the first, reset on every
		/// walk.
		/// </summary>
		private int visiting_thread_index_;
		private bool is_visited_;

		public HFSM pHFSM { get; private set; }
		public string pStateName { get; private set; }
		public int pStateID { get; private set; }
		public bool pIsLogEnabled { get; set; }
		protected Transform pGameObjectTransform { get; private set; }
		public State pParentState { get; private set; }
		public int pEnteringFrame { get; private set; }
		/// <summary>
		/// Two or more regions count as parallel; a single region is an ordinary composite state.
		/// </summary>
		public bool pIsParallelState { get { return pChildren.Count > 1; } }
		public List<State> pActiveChildren { get; private set; }
		public List<List<State>> pChildren { get; private set; }

		public State()
        {
            event_free_transitions_indices_ = new List<int>();
            transitions_ = new List<TransitionComponent>();
            initial_child_indices_ = new List<int>();
            pActiveChildren = new List<State>();
            pChildren = new List<List<State>>();
            parallel_index_in_parent_ = -1;
        }

		public void InitializeStateBasics(Transform game_object_transform, HFSM hfsm, int state_id, string state_name)
		{
			pGameObjectTransform = game_object_transform;
			pHFSM = hfsm;
			pStateID = state_id;
			pStateName = state_name;
		}
		
		public virtual void InitializeState() { }
		public virtual void UnloadState() { }

		/// <summary>
		/// Call on the root with the defaults once the tree is built. It recurses so every child
		/// learns its parent and region index; the root gets a null parent and index 0.
		/// </summary>
		public void SetParentParallelIndex(State parent_state = null, int parallel_index = 0)
		{
			pParentState = parent_state;
			parallel_index_in_parent_ = parallel_index;

			for (int i = 0; i < pChildren.Count; ++i)
			{
				for (int j = 0; j < pChildren[i].Count; ++j)
				{
					pChildren[i][j].SetParentParallelIndex(this, i);
				}
			}
		}

		public void DoUpdate()
		{
			// While this state has event-free transitions, it pushes event -1 on every update so
			// they are checked each frame.
			if (event_free_transitions_indices_.Count > 0)
			{
				pHFSM.PushEvent(-1, null);
			}

			if (is_first_update_)
			{
				if (pIsLogEnabled)
				{
					LogBeforeCallingMethod("BeforeFirstUpdate");
				}

				// Receives the event that caused entry, saved by DoEnter, and runs before the
				// first Update after entering.
				BeforeFirstUpdate(entering_event_code_, entering_event_sender_, entering_event_parameters_);

				if (pIsLogEnabled)
				{
					LogAfterCallingMethod("BeforeFirstUpdate");
				}

                is_first_update_ = false;
			}

			if (pIsLogEnabled)
			{
				LogBeforeCallingMethod("Update");
			}

			Update();

			if (pIsLogEnabled)
			{
				LogAfterCallingMethod("Update");
			}
		}

		public void DoLateUpdate()
		{
			if (pIsLogEnabled)
			{
				LogBeforeCallingMethod("LateUpdate");
			}

			LateUpdate();

			if (pIsLogEnabled)
			{
				LogAfterCallingMethod("LateUpdate");
			}
		}

		/// <summary>
		/// Records this state as the parent's active child in its region. The root has no parent
		/// and records nothing.
		/// </summary>
		public void PreEnter()
		{
			if (pParentState != null)
			{
				pParentState.SetActiveChild(parallel_index_in_parent_, this);
			}
		}

		public void DoEnter(int event_code, object sender, params object[] event_parameters)
		{
			if (pIsLogEnabled)
			{
				LogBeforeCallingMethod("Enter");
			}

			Enter(event_code, sender, event_parameters);

			if (pIsLogEnabled)
			{
				LogAfterCallingMethod("Enter");
			}

			// Entry data is saved after Enter so the next DoUpdate can pass it to
			// BeforeFirstUpdate.
			is_first_update_ = true;
			pEnteringFrame = Time.frameCount;
			entering_event_code_ = event_code;
			entering_event_sender_ = sender;
			entering_event_parameters_ = event_parameters;
		}

		public void PreExit()
		{
			if (pParentState != null)
			{
				// Clears this state's region slot in the parent, leaving that region with no
				// active child until another child's PreEnter.
				pParentState.SetActiveChild(parallel_index_in_parent_, null);
			}
		}

		public void DoExit(int event_code, object sender, params object[] event_parameters) {
			if (pIsLogEnabled)
			{
				LogBeforeCallingMethod("Exit");
			}
		
			Exit(event_code, sender, event_parameters);

			if (pIsLogEnabled)
			{
				LogAfterCallingMethod("Exit");
			}
		}

		/// <summary>
		/// Returns this state and its active descendants in pre-order. Traced on root R with one
		/// region active A, where A has two regions active B and C: the walk visits R, A, B, back
		/// to A, then C, back to A and back to R, giving [R, A, B, C]. Every region on the way must
		/// have a non-null active child, or this throws NullReferenceException.
		/// </summary>
		public LinkedArray<State> GetActiveChildrenPathDFS()
		{
			LinkedArray<State> states = new LinkedArray<State>();
			State currentState = this;
			
			states.AddFirst(currentState);
			var currentStateNode = states.pFirst;

			currentState.visiting_thread_index_ = -1;
			currentState.is_visited_ = true;

			// Steps down into the next region's child, or back up to the parent once all regions
			// are done.
			while (true)
			{
				// A state reached again while climbing back up is already marked, so it isn't
				// added twice. AddAfter on the advancing node keeps the list in visiting order.
				if (!currentState.is_visited_)
				{
					currentState.is_visited_ = true;
					states.AddAfter(currentStateNode, currentState);

					currentStateNode = currentStateNode.pNext;
				}

				// On first arrival, the children's scratch fields are reset so values left by an
				// earlier walk can't skip or repeat them.
				if (currentState.visiting_thread_index_ == -1)
				{
					for (int parallel_index = 0; parallel_index < currentState.pChildren.Count; ++parallel_index)
					{
						State activeChild = currentState.pActiveChildren[parallel_index];
						activeChild.is_visited_ = false;
						activeChild.visiting_thread_index_ = -1;
					}
				}

				++currentState.visiting_thread_index_;

				if (currentState.pChildren.Count > currentState.visiting_thread_index_)
				{
					currentState = currentState.pActiveChildren[currentState.visiting_thread_index_];
				}
				else
				{
					// Stopping on returning to the start state keeps the walk inside this subtree
					// even when this state has a parent.
					if (currentState == this)
						break;

					currentState = currentState.pParentState;
				}
			}

			return states;
		}

		/// <summary>
		/// Same walk as GetActiveChildrenPathDFS, but it follows each region's initial child. It
		/// yields the states that would be entered below this one, in pre-order.
		/// </summary>
		public LinkedArray<State> GetInitialChildrenPathDFS()
		{
			LinkedArray<State> states = new LinkedArray<State>();
			State currentState = this;

			states.AddFirst(currentState);
			var currentStateNode = states.pFirst;

			currentState.visiting_thread_index_ = -1;
			currentState.is_visited_ = true;

			while (true)
			{
				if (!currentState.is_visited_)
				{
					currentState.is_visited_ = true;
					states.AddAfter(currentStateNode, currentState);

					currentStateNode = currentStateNode.pNext;
				}

				if (currentState.visiting_thread_index_ == -1)
				{
					for (int parallel_index = 0; parallel_index < currentState.pChildren.Count; ++parallel_index)
					{
						// Any region without an initial child stops the walk with an exception
						// naming the state and region.
						if (currentState.initial_child_indices_[parallel_index] == -1)
						{
							throw new Exception("State '" + currentState.pStateName + "' Thread #" + parallel_index + " dosn't have initial state !");
						}

						State initialChild = currentState.pChildren[parallel_index][currentState.initial_child_indices_[parallel_index]];
						initialChild.is_visited_ = false;
						initialChild.visiting_thread_index_ = -1;
					}
				}

				++currentState.visiting_thread_index_;

				if (currentState.pChildren.Count > currentState.visiting_thread_index_)
				{
					currentState = currentState.pChildren[currentState.visiting_thread_index_][currentState.initial_child_indices_[currentState.visiting_thread_index_]];
				}
				else
				{
					if (currentState == this)
						break;

					currentState = currentState.pParentState;
				}
			}

			return states;
		}

		/// <summary>
		/// Transitions are tried in the order AddTransition added them; the first match wins, and
		/// null means no transition handles the event.
		/// </summary>
		public TransitionComponent CheckEvent(int event_code, object sender, params object[] event_parameters)
		{
			if (pIsLogEnabled)
			{
				LogGeneric("checking for event code " + event_code);
			}

			for (int i = 0; i < transitions_.Count; ++i)
			{
				if (transitions_[i].CheckTransition(event_code, sender, event_parameters))
					return transitions_[i];
			}

			return null;
		}

		/// <summary>
		/// Indexes pActiveChildren directly, so parallel_index must come from an existing region.
		/// </summary>
		public void SetActiveChild(int parallel_index, State active_state)
		{
			pActiveChildren[parallel_index] = active_state;
		}

		/// <summary>
		/// Searches depth-first, self first, and returns the first state with the ID or null.
		/// </summary>
		public State FindState(int state_id)
		{
			if (pStateID == state_id)
				return this;

			for (int i = 0; i < pChildren.Count; ++i)
			{
				for (int j = 0; j < pChildren[i].Count; ++j)
				{
					State state = pChildren[i][j].FindState(state_id);

					if (state != null)
					{
						return state;
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Compares the parent's active slot for this state's region, so it needs a parent; on the
		/// root pParentState is null.
		/// </summary>
		public bool IsActive()
		{
			return pParentState.pActiveChildren[parallel_index_in_parent_] == this;
		}

		/// <summary>
		/// Tests ancestors only, not this state, climbing until one's ID is in the list or the root
		/// is passed.
		/// </summary>
		public bool CheckParent(List<int> possible_parents)
		{
			if (pParentState == null)
			{
				return false;
			}

			if (possible_parents.Contains(pParentState.pStateID))
			{
				return true;
			}

			return pParentState.CheckParent(possible_parents);
		}

		/// <summary>
		/// Post-order: every descendant's InitializeState runs before this state's own.
		/// </summary>
		public void InitializeStateDFS()
		{
			for (int parallel_index = 0; parallel_index < pChildren.Count; ++parallel_index)
			{
				List<State> parallel = pChildren[parallel_index];

				for (int child_index = 0; child_index < parallel.Count; ++child_index)
				{
					parallel[child_index].InitializeStateDFS();
				}
			}

			InitializeState();
		}

        /// <summary>
        /// Also post-order, so children unload before their parent.
        /// </summary>
        public void UnloadStateDFS()
        {
			for (int parallel_index = 0; parallel_index < pChildren.Count; ++parallel_index)
			{
				List<State> parallel = pChildren[parallel_index];

				for (int child_index = 0; child_index < parallel.Count; ++child_index)
				{
					parallel[child_index].UnloadStateDFS();
				}
			}

			UnloadState();
        }

        /// <summary>
        /// Depth-first search by name, self first; the first matching state is returned.
        /// </summary>
        public State FindState(string state_name)
		{
			if (pStateName == state_name)
				return this;

			for (int parallel_index = 0; parallel_index < pChildren.Count; ++parallel_index)
			{
				List<State> parallel = pChildren[parallel_index];

				for (int child_index = 0; child_index < parallel.Count; ++child_index)
				{
					State child = parallel[child_index];

					State state = child.FindState(state_name);

					if (state != null)
					{
						return state;
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Pre-order: the action sees a parent before any of its children, in region then child
		/// order.
		/// </summary>
		public void TraverseAllStatesDFS(StateTraverseDelegate action)
		{
			action(this);

			for (int parallel_index = 0; parallel_index < pChildren.Count; ++parallel_index)
			{
				List<State> parallel = pChildren[parallel_index];

				for (int child_index = 0; child_index < parallel.Count; ++child_index)
				{
					parallel[child_index].TraverseAllStatesDFS(action);
				}
			}
		}

		protected virtual void Enter(int event_code, object sender, params object[] event_parameters) { }
		protected virtual void Exit(int event_code, object sender, params object[] event_parameters) { }
		protected virtual void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters) { }
		protected virtual void Update() { }
		protected virtual void LateUpdate() { }

		public virtual void CheckNotification(object sender, params object[] notification_parameters) { }

		public void AddTransition(TransitionComponent transition)
		{
			transitions_.Add(transition);

			// Event code -1 marks a transition that needs no event; DoUpdate uses this index list
			// to push -1 each frame.
			if (transition.pEventCode == -1)
			{
				event_free_transitions_indices_.Add(transitions_.Count - 1);
			}
		}

		/// <summary>
		/// The region must already exist through AddParallel. A later child marked initial replaces
		/// the earlier initial index.
		/// </summary>
		public void AddChild(int parallel_index, State child_state, bool is_initial = false)
		{
			int child_index = pChildren[parallel_index].Count;

			if (is_initial)
			{
				initial_child_indices_[parallel_index] = child_index;
			}

			pChildren[parallel_index].Add(child_state);
		}

		/// <summary>
		/// Appends to all three per-region lists together so they stay the same length and share
		/// one index per region.
		/// </summary>
		public void AddParallel()
		{
			initial_child_indices_.Add(-1);
			pActiveChildren.Add(null);
			pChildren.Add(new List<State>());
		}

		private void LogBeforeCallingMethod(string method_name)
		{
			Debug.Log("{" + pStateName + "} before calling \"" + method_name + "\"");
		}

		private void LogAfterCallingMethod(string method_name)
		{
			Debug.Log("{" + pStateName + "} after calling \"" + method_name + "\"");
		}

		private void LogGeneric(string message)
		{
			Debug.Log("{" + pStateName + "} " + message);
		}

		/// <summary>
		/// Forwards to the owning HFSM; sender defaults to null.
		/// </summary>
		public void PushEvent(int event_code, object sender = null, params object[] event_parameters)
		{
			pHFSM.PushEvent(event_code, sender, event_parameters);
		}

		public void PushNotification(object sender, params object[] event_parameters)
		{
			pHFSM.PushNotification(sender, event_parameters);
		}

	}
}
