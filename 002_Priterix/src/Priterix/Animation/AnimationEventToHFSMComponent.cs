/*
 * Forwards events and notifications to an HFSMComponent, which Initialize must set before any
 * push. Both event enums are cast to int, so they reach the state machine through the same
 * PushEvent call.
 */
using UnityEngine;
using ZenraRen;

namespace Priterix.Animation
{
	public class AnimationEventToHFSMComponent : MonoBehaviour
	{
		HFSMComponent hfsm_component_;
		
		public void Initialize(HFSMComponent hfsm_component)
		{
			hfsm_component_ = hfsm_component;
		}
		
		public void PushEvent(Priterix_EventsEnum event_to_push)
		{
			hfsm_component_.PushEvent((int)event_to_push, null);
		}
		
		public void PushNotification(Priterix_NotificationsEnum notification_to_push)
		{
			hfsm_component_.PushNotification(null, notification_to_push);
		}

		public void PushEventPet(PetProject_EventsEnum event_to_push)
		{
			hfsm_component_.PushEvent((int)event_to_push, null);
		}
	}
}
