/*
 * Callback signatures for the state machine: visiting states, per-state updates, machine and
 * component actions, changes to the set of active states, and pushed events.
 */
using Valrarel.Collection;
using UnityEngine;

namespace ZenraRen
{
	public delegate void StateTraverseDelegate(State state);
	public delegate void UpdateEventDelegate(State sender_state_);
	public delegate void HFSMDelegate(HFSM hfsm);
	public delegate void HFSMActiveStateChangeDelegate(LinkedArray<State> active_states);
	public delegate void HFSMComponentActionDelegate(HFSMComponent hfsm);
	/// <summary>
	/// Has the same parameters as IEventable.PushEvent, so that method can be attached directly.
	/// </summary>
	public delegate void EventPushedDelegate(int event_code, object sender, params object[] event_parameters);
}
