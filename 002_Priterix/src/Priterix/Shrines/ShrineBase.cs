/*
 * Base for interactable shrines. OnCreated_EventHandler finds the child interactable and animator,
 * which every later step uses. OnAquired enables interaction and starts the looping sound, and
 * SetMinimapIndicator adds a minimap gizmo when passed true. On interaction the player is recorded
 * and the subclass's OnAchieved applies the reward. The End animation, sound stop, collect
 * one-shot, three-second name text and gizmo removal follow.
 */
using Priterix.Player;
using Priterix.Sound;
using Priterix.UI;
using Priterix.Utilities;
using UnityEngine;
using UnityEngine.Events;
using FMODUnity;
using Priterix.LevelGeneration.Link;

namespace Priterix.Shrines {
	public abstract class ShrineBase : MonoBehaviour {
		[SerializeField] private GenericFMODEventHandler fmod_event_handler_;
		[SerializeField] private string shrine_Name;
		[SerializeField] protected ShrineTypeEnum shrine_type_;
		[SerializeField] private Sprite icon_;


		public Sprite pIcon {
			get { return icon_; }
		}

		protected PlayerBase player { get; private set; }

		protected Animator m_tableAnimator;
		protected InGameInteractibleComponent interactable;
		protected abstract void OnAchieved();

		private MinimapGizmoComponent minimap_gizmo_;

		public void OnCreated_EventHandler(object sender, object parameter) {
			InitializeOnCreated();
		}

		public virtual void OnVisibilityChanged_EventHandler(object sender, object parameter) {
			// parameter is a boxed bool; Idle replays only when the shrine becomes visible while
			// this component is active.
			if (isActiveAndEnabled && (bool)parameter) {
				m_tableAnimator.Play("Idle");
			}
		}

		protected virtual void InitializeOnCreated() {
			interactable = GetComponentInChildren<InGameInteractibleComponent>();
			m_tableAnimator = GetComponentInChildren<Animator>();
		}

		protected virtual void OnAquired(object sender, object parameter) {
			interactable.enabled = true;
			fmod_event_handler_.FMODEvent_ShrineLoopStart();
		}

		public void OnInteration(object sender, object parameter) {
			// Set before OnAchieved because subclasses read player there; a parameter that is not
			// a PlayerBase leaves it null.
			player = parameter as PlayerBase;
			interactable.enabled = false;
			OnAchieved();
			m_tableAnimator.Play("End");
			fmod_event_handler_.FMODEvent_ShrineLoopStop();
			Valrarel.Utilities.FMODUtility.PlayFMODOneShot(transform.position, "event:/Items/Loot/Shrine Collect");
			ScreenTextHUDComponent.sSingleton.ShowText(shrine_Name, 3.0f);
			PriterixUtility.RemoveGizmoFromMinimap(minimap_gizmo_);
		}

		protected void SetMinimapIndicator(object sender, object parameter) {
			if ((bool)parameter) {
				minimap_gizmo_ = PriterixUtility.AddGizmoToMinimap("Shrine", GizmoSpriteEnum.Shrine, transform.position);
			}
		}
	}
}
