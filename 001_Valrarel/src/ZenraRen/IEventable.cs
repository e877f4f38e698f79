/*
 * Contract for objects that take coded events, or notifications without a code.
 */
using UnityEngine;

namespace ZenraRen
{
	public interface IEventable
	{
		void PushEvent(int event_code, object sender, params object[] event_parameters);

        void PushNotification(object sender, params object[] event_parameters);
    }
}
