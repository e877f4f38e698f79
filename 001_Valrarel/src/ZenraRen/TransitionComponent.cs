/*
 * Represents one transition from a source to a target state, triggered by an event code and
 * guarded by conditions. HandleTransition builds the enter path from the root through the target
 * to its initial descendants. It then finds the topmost state to leave and exits that state's
 * active subtree top-down. Next it runs PreEnter along the enter path and has the HFSM rebuild its
 * update list. Finally it runs the optional action and calls DoEnter along the enter path.
 */
using System;
using UnityEngine;

using ZenraRen;
using Valrarel.Collection;

namespace ZenraRen
{
	public class TransitionComponent
	{
        private HFSM hfsm_;
        private ITransitionAction action_;
        private ICondition[] conditions_;

		public int pEventCode { get; private set; }
		public State pSourceState { get; private set; }
		public State pTargetState { get; private set; }
		public State pTransitionPathTopNode { get; private set; }

		public TransitionComponent(HFSM hfsm, State source_state, int event_code, ITransitionAction action, State target_state, params ICondition[] conditions)
		{
            hfsm_ = hfsm;

			pEventCode = event_code;
			action_ = action;
			conditions_ = conditions;
			pSourceState = source_state;
			pTargetState = target_state;
		}

		/// <summary>
		/// Fires only on the matching event code when all conditions pass, checked in order and
		/// stopping at the first failure. Null or empty conditions mean the code alone decides.
		/// </summary>
		public bool CheckTransition(int event_code, object sender, params object[] event_parameters)
		{
			if (pEventCode == event_code)
			{
				ICondition[] conditions = conditions_;

				if (conditions != null)
				{
					for (int i = 0; i < conditions.Length; ++i)
					{
						if (!conditions[i].CheckCondition(event_code, sender, event_parameters))
						{
							return false;
						}
					}
				}

				return true;
			}
			else
			{
				return false;
			}
		}

		public void HandleTransition(Transform game_object_transform, int event_code, object sender, params object[] event_parameters)
		{
			// Starts with the target and its initial descendants in pre-order. The loop below
			// prepends the target's ancestors, so the list runs from the root down.
			LinkedArray<State> path_to_initial = pTargetState.GetInitialChildrenPathDFS();

			State target_ancestor = pTargetState;

			while (target_ancestor.pParentState != null)
			{
				path_to_initial.AddFirst(target_ancestor.pParentState);

				target_ancestor = target_ancestor.pParentState;
			}

			bool is_same_tree = false;
			
			State common_ancestor = pSourceState;

			if (path_to_initial.Contains(pSourceState))
			{
				// The source is on the enter path, so only the part below the source is
				// re-entered; the loop above this line drops entries above the source.
				is_same_tree = true;

				// Remove ancestor nodes from path
				while (path_to_initial.pFirst.pValue != pSourceState)
				{
					path_to_initial.RemoveFirst();
				}

				// Drops the source, then follows the active chain down region 0 while it matches
				// the enter path. common_ancestor ends as the first active state that is the
				// target or leaves the path, which is the topmost state to exit. A self-transition
				// skips this step and exits and re-enters the source.
				if (pSourceState != pTargetState)
				do
				{
					path_to_initial.RemoveFirst();

					// The walk can follow only region 0, so a parallel state on this chain stops
					// the transition with an exception.
					if (common_ancestor.pIsParallelState)
					{
						string error_message = "{" + pSourceState.pStateName + "} => {" + pTargetState.pStateName + "} : Transition between parallels !";

						Debug.LogError(error_message);

                        throw new Exception(error_message);
					}

					common_ancestor = common_ancestor.pActiveChildren[0];
				}
				while (path_to_initial.pFirst.pValue == common_ancestor && common_ancestor != pTargetState);
			}


			// The topmost state to leave. The active path built from it lists that state and its
			// active descendants, parents before children.
			State exiting_leaf = common_ancestor;

			// Path from the common ancestor to the current exiting leaf
			LinkedArray<State> current_active_path = exiting_leaf.GetActiveChildrenPathDFS();

			// Source and target are on different branches: the loop climbs from there, prepending
			// each parent that is also left so the exit list starts at the topmost one.
			if (!is_same_tree)
			{
				while (exiting_leaf.pParentState != null)
				{
					// The first ancestor found on the enter path is the one both branches share.
					// It stays active, so the entries up to and including it are cut from the
					// front of the enter path.
					if (path_to_initial.Contains(exiting_leaf.pParentState))
					{
						while (path_to_initial.pFirst.pValue != exiting_leaf.pParentState)
						{
							path_to_initial.RemoveFirst();
						}

						path_to_initial.RemoveFirst();

						break;
					}

					current_active_path.AddFirst(exiting_leaf.pParentState);

					exiting_leaf = exiting_leaf.pParentState;
				}
			}


			// Exits run top-down in list order; PreExit clears each state's slot in its parent
			// before that state's Exit hook.
			LinkedArrayNode<State> iterator = current_active_path.pFirst;
			
			while (iterator != null)
			{
				iterator.pValue.PreExit();
				iterator.pValue.DoExit(event_code, sender, event_parameters);
				
				iterator = iterator.pNext;
			}

			// PreEnter runs for the whole enter path before any Enter, so every active-child slot
			// already shows the new configuration.
			iterator = path_to_initial.pFirst;

			while (iterator != null)
			{
				iterator.pValue.PreEnter();

				iterator = iterator.pNext;
			}

            // Rebuilt after the exits and slot changes but before the action and the Enter hooks.
            hfsm_.UpdateCurrentUpdateStateList();


			// The optional action runs between the exits and the entries, with the triggering
			// event.
			if (action_ != null)
			{
				action_.Action(game_object_transform, event_code, sender, event_parameters);
			}

			// Enters top-down in path order, so each parent's Enter runs before its children's.
			iterator = path_to_initial.pFirst;

			while (iterator != null)
			{
				iterator.pValue.DoEnter(event_code, sender, event_parameters);

				iterator = iterator.pNext;
			}
		}
	}
}
