/*
 * Contract for a transition test, set up with the object's transform and both states, then checked
 * against an event.
 */
using UnityEngine;

namespace ZenraRen
{
	public interface ICondition
	{
		void Initialize(Transform game_object_transform, State source_state, State target_state);

		bool CheckCondition(int event_code, object sender, params object[] event_parameters);
	}
}
