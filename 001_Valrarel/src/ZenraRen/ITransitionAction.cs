/*
 * Contract for work done on a transition, given transform and event details.
 */
using UnityEngine;

namespace ZenraRen
{
	public interface ITransitionAction
	{
		void Action(Transform game_object_transform, int event_code, object sender, params object[] event_parameters);
	}
}
