/*
 * Bubble text that expires after a set duration of level time. On expiry it unregisters its
 * controller from the world-space canvas and destroys itself.
 */
using UnityEngine;
using Priterix.UI;
using Priterix.Utilities;
using UnityEngine.UI;

namespace Priterix.Narrative
{
	public class MentalBubbleTextComponent : MonoBehaviour
	{
		Image 					image_;
		Text 					text_;
		IWorldSpaceUIController controller_;


		float fade_time_;

		void Awake()
		{
			text_ = this.GetComponent<Text> ();
		}

		public void SetText(IWorldSpaceUIController controller, string text, float duration)
		{
			controller_ = controller;
			this.text_.text = text;
			// Expiry is an absolute time: at level time 12 with duration 3, the bubble ends once
			// time passes 15.
			this.fade_time_ = Time.pLevel.pTime + duration;
		}

		void Update()
		{
			if (Time.pLevel.pTime > fade_time_)
			{
				Terminate ();
			}
		}

		public void Terminate()
		{
			WorldSpaceCanvas.sSingleton.RemoveItem (controller_);
			Destroy (this.gameObject);
		}
	}
}
