/*
 * Forwards Unity's 2D trigger callbacks (enter, exit, stay) to serialized ValrarelEvent fields,
 * passing itself as sender and the other collider as argument, but only while the component is
 * enabled. Enable records the current frame, and enter events are held back for the first 10
 * frames after that unless call_on_enter_in_enabling_ is set. Optional flags switch the component
 * off after an enter or exit event has been raised. EnableTrigger and DisableTrigger take (sender,
 * parameter) so event wiring can toggle it.
 */
using UnityEngine;
using Valrarel.Events;

namespace Plugins.Physics
{
	[RequireComponent(typeof(Collider2D))]
	public class TriggerComponent : MonoBehaviour 
	{
		/// <summary>
		/// Frame stamped by Enable. For example, enabled at frame 100, an overlap at frame 105
		/// gives 5 &lt; 10 and raises nothing, while at frame 110 the event is raised.
		/// </summary>
		int enabling_frame_;
		[SerializeField]
		bool call_on_enter_in_enabling_;

		[SerializeField]
		[ValrarelEvent(typeof(TriggerComponent), "sender", typeof(Collider2D), "collider")]
		ValrarelEvent on_enter_;
		[SerializeField]
		[ValrarelEvent(typeof(TriggerComponent), "sender", typeof(Collider2D), "collider")]
		ValrarelEvent on_exit_;
		[ValrarelEvent(typeof(TriggerComponent), "sender", typeof(Collider2D), "collider")]
		[SerializeField]
		ValrarelEvent on_stay_;
		
		[SerializeField]
		bool disable_on_enter_;
		[SerializeField]
		bool disable_on_exit_;

		void RaiseOnEnter(Collider2D collider_2d)
		{
			on_enter_.InvokeEvent(this, this, collider_2d);
		}
		void RaiseOnExit(Collider2D collider_2d)
		{
			on_exit_.InvokeEvent(this, this, collider_2d);
		}
		void RaiseOnStay(Collider2D collider_2d)
		{
			on_stay_.InvokeEvent(this, this, collider_2d);
		}
		
		void Awake()
		{
			// Goes through Enable so a component that starts enabled also gets its frame stamp;
			// the grace period then counts from Awake.
			if(this.enabled)
			{
				Enable();
			}
		}
		
		public void SetEnabled(bool is_enabled)
		{
			if(is_enabled)
			{
				Enable();
			}
			else
			{
				Disable();
			}
		}
		
		public void Enable()
		{
			this.enabled = true;
			enabling_frame_ = Time.frameCount;
		}
		
		public void Disable()
		{
			this.enabled = false;
		}
		
		void OnTriggerEnter2D(Collider2D collider_2d)
		{
			if(this.enabled)
			{
				// Only enter has this grace period; exit and stay are raised as soon as the
				// component is enabled.
				if(call_on_enter_in_enabling_ || Time.frameCount - enabling_frame_ >= 10)
				{
					RaiseOnEnter(collider_2d);
					
					if(disable_on_enter_)
					{
						SetEnabled(false);
					}
				}
			}
		}
		
		void OnTriggerExit2D(Collider2D collider_2d)
		{
			if(this.enabled)
			{
				RaiseOnExit(collider_2d);
				
				if(disable_on_exit_)
				{
					SetEnabled(false);
				}
			}
		}

		void OnTriggerStay2D(Collider2D collider_2d)
		{
			if(this.enabled)
			{
				RaiseOnStay(collider_2d);
			}
		}
		
		public void EnableTrigger(object sender, object parameter)
		{
			SetEnabled(true);
		}
		
		public void DisableTrigger(object sender, object parameter)
		{
			SetEnabled(false);
		}
	}
}
