/*
 * HUD for the loot count. Awake publishes sSingleton, enables the Canvas and then deactivates the
 * whole object, so the HUD starts hidden until SetHUDState(true) is called. state_ mirrors the
 * last requested active state.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Priterix.UI
{
	public class LootsHUDComponent : MonoBehaviour
	{
		public static LootsHUDComponent sSingleton;
	
		[SerializeField]
		private Text loots_count_text_;
		[SerializeField]
		private Animator soul_animator_;
		[SerializeField]
		private string not_enough_sould_anim_name_;

		private bool state_;

		void Awake()
		{
			sSingleton = this;
			GetComponent<Canvas>().enabled = true;
			SetHUDState(false);
		}

		public void SetHUDState(bool state)
		{
			state_ = state;
			gameObject.SetActive(state_);
		}

		public bool GetState()
		{
			return state_;
		}

		public void NotEnoughSouls()
		{
			soul_animator_.Play(not_enough_sould_anim_name_);
		}
	}
}
