/*
 * Forwards animation-driven events and notifications to the HFSMComponent assigned in the
 * inspector, casting events to int.
 */
using UnityEngine;
using ZenraRen;

namespace Priterix.Animation
{
	public class AnimationHFSMEventComponent : MonoBehaviour
	{
		[SerializeField]
		HFSMComponent m_hfsmComponent;
		
		public void AnimationPushEvent(Priterix_EventsEnum event_to_push)
		{
			m_hfsmComponent.PushEvent((int)event_to_push, null);
		}
		
		public void AnimationPushNotification(Priterix_NotificationsEnum notification_to_push)
		{
			m_hfsmComponent.PushNotification(null, notification_to_push);
		}
	}
}
