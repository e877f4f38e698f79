/*
 * Keeps a serialized, duplicate-free list of symbols per object and reports each successful
 * change. Every successful add or remove raises on_state_changed_ with a StateChangeParameters<T>
 * carrying Added or Removed and the symbol. A duplicate add or the removal of a missing symbol
 * only logs a warning and raises nothing. The non-generic BehaviourSymbolManager and
 * StateChangeParameters bases give the event attribute a type to name without T.
 */
using UnityEngine;
using System.Collections.Generic;

using Valrarel.Events;

namespace Valrarel
{
	public abstract class BehaviourSymbolManager : MonoBehaviour
	{
	}

	public abstract class BehaviourSymbolManager<T> : BehaviourSymbolManager
	{
		[SerializeField]
        private List<T> symbols_;
		[SerializeField, ValrarelEventAttribute(typeof(BehaviourSymbolManager), "sender",
            typeof(StateChangeParameters), "parameter")]
		private ValrarelEvent on_state_changed_;

		/// <summary>
		/// Passes this manager as both sender arguments and a fresh parameters object describing
		/// the change.
		/// </summary>
		private void RaiseOnStateChanged(StateChangeParameters<T>.ActionEnum action, T symbol)
		{
			on_state_changed_.InvokeEvent(this, this, new StateChangeParameters<T>(action, symbol));
		}

		public void AddSymbol(T behaviour_symbol)
		{
			// Containment uses the default equality for T, so equal values count as duplicates.
			if (!symbols_.Contains(behaviour_symbol))
			{
				symbols_.Add(behaviour_symbol);

				RaiseOnStateChanged(StateChangeParameters<T>.ActionEnum.Added, behaviour_symbol);
			}
			else
			{
				Debug.LogWarning("'" + name + "' already has '" + behaviour_symbol + "' symbol.", this);
			}
		}

		public void RemoveSymbol(T behaviour_symbol)
		{
			if (symbols_.Contains(behaviour_symbol))
			{
				symbols_.Remove(behaviour_symbol);

				RaiseOnStateChanged(StateChangeParameters<T>.ActionEnum.Removed, behaviour_symbol);
			}
			else
			{
				Debug.LogWarning("'" + name + "' enemy already doesn't have  '" + behaviour_symbol + "' symbol.", this);
			}
		}

		public bool CheckSymbol(T behaviour_symbol)
		{
			return symbols_.Contains(behaviour_symbol);
		}

		public void ClearAllSymbols()
		{
			// Removes index 0 repeatedly through RemoveSymbol, so listeners get one Removed event
			// per symbol in list order. For example, [A, B] raises Removed A, then Removed B.
			while(symbols_.Count > 0)
			{
				RemoveSymbol(symbols_[0]);
			}
		}

		/// <summary>
		/// Has the (sender, parameter) handler shape so it can be wired to an event; both arguments
		/// are ignored.
		/// </summary>
		public void ClearAllSymbols_EventHandler(object sender, object parameter)
		{
			ClearAllSymbols();
		}
	}

    public class StateChangeParameters { }
    public class StateChangeParameters<T> : StateChangeParameters
	{
		/// <summary>
		/// Tells listeners whether pSymbol was just added or just removed.
		/// </summary>
		public enum ActionEnum
		{
			Added,
			Removed
		}

        public StateChangeParameters(ActionEnum action, T symbol)
        {
            pAction = action;
            pSymbol = symbol;
        }

		public ActionEnum pAction { get; private set; }
		public T pSymbol { get; private set; }
	}
}
