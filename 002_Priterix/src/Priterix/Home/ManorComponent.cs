// The manor at home: the home objects under its ManorManagerHandle stack, plus the house and den wards the family moves between.
using System.Collections.Generic;
using UnityEngine;
using Valrarel.Events;
using Valrarel.Utilities;
using Priterix.Narrative;

namespace Priterix.Home
{
	/// <summary>
	/// GoToDen and GoToHouse start a walk through HouseDenTransitionManagar and switch the active
	/// ward only when it calls back. While the walk runs, further requests are ignored. Every
	/// LateUpdate, the top ManorManagerHandle's values are cached, and renderer opacities are
	/// pushed only when they change.
	/// </summary>
	public class ManorComponent : HomeObjectsManagerComponent
	{
		#region Singleton

		private static ManorComponent sPrivateSingleton = null;

		public static ManorComponent sSingleton
		{
			get
			{
				// In play mode the field set by Awake is returned. In the editor, each read
				// searches the scene instead, so edit-time tools find the manor without Awake
				// having run.
				if (Application.isPlaying)
				{
					return sPrivateSingleton;
				}
				return FindObjectOfType<ManorComponent>();
			}
		}

		#endregion

		#region Fields

		[SerializeField]
		private HouseDenTransitionManagar house_den_transition_;

		[SerializeField]
		private List<SpriteRenderer> house_general_renderers_ = new List<SpriteRenderer>();

		[SerializeField]
		private List<SpriteRenderer> stairs_renderers_ = new List<SpriteRenderer>();

		[SerializeField]
		private List<SpriteRenderer> den_renderers_ = new List<SpriteRenderer>();

		[SerializeField]
		private List<SpriteRenderer> outdoor_wall_upper_renderers_ = new List<SpriteRenderer>();

		[SerializeField, ValrarelEvent(typeof(ManorComponent), "manor", typeof(ManorPartEnum), "new_state")]
		private ValrarelEvent on_state_changed_;

		/// <summary>
		/// Set when a walk starts and cleared by its callback or by ForceJumpToDen. While it is
		/// set, GoTo returns without acting.
		/// </summary>
		private bool is_transiting_;

		/// <summary>
		/// Refreshed from the top handle each LateUpdate and read through the GetLast... methods.
		/// The opacities start at 1, so renderers are only touched once a handle asks for something
		/// else.
		/// </summary>
		private bool last_is_home_door_open_;
		private float last_home_overlay_opacity_;
		private float last_day_time_;
		private float last_house_general_opacity_ = 1.0f;
		private float last_stairs_opacity_ = 1.0f;
		private float last_den_opacity_ = 1.0f;
		private float last_outdoor_wall_upper_opacity_ = 1.0f;

		#endregion

		#region Properties

		public ManorPartEnum pActiveWard { get; private set; }

		public bool pIsTransiting { get { return is_transiting_; } }

		#endregion

		#region Methods

		public bool GetLastIsHomeDoorOpen() { return last_is_home_door_open_; }
		public float GetLastHomeOverlayOpacity() { return last_home_overlay_opacity_; }
		public float GetLastDayTime() { return last_day_time_; }
		public float GetLastHouseGeneralOpacity() { return last_house_general_opacity_; }
		public float GetLastStairsOpacity() { return last_stairs_opacity_; }
		public float GetLastDenOpacity() { return last_den_opacity_; }

		public void GoToDen()
		{
			GoTo(ManorPartEnum.Den);
		}

		public void GoToHouse()
		{
			GoTo(ManorPartEnum.House);
		}

		private void GoTo(ManorPartEnum ward)
		{
			// Ignores a request during a walk, or one for the ward already active. For example,
			// GoToHouse at start does nothing, because Awake already made House active.
			if (is_transiting_ || pActiveWard == ward)
			{
				return;
			}

			is_transiting_ = true;
			// Runs when the walk ends. It frees GoTo again and only then switches the ward,
			// notifying listeners, so pActiveWard keeps the old ward for the whole walk.
			System.Action on_reached = () =>
			{
				is_transiting_ = false;
				SetActiveWard(ward, true);
			};

			if (ward == ManorPartEnum.Den)
			{
				house_den_transition_.GoToDen(on_reached);
			}
			else
			{
				house_den_transition_.GoToHouse(on_reached);
			}
		}

		/// <summary>Puts the family in the den at once, without the walk through the chimney.</summary>
		/// <param name="update_camera">Push the den's handles and camera, as when the den is reached.</param>
		/// <param name="notify_listeners">Tell the home objects and entities that the den is the active ward.</param>
		public void ForceJumpToDen(bool update_camera, bool notify_listeners)
		{
			// Cleared so that GoTo accepts requests again right after the jump.
			is_transiting_ = false;
			if (update_camera && house_den_transition_ != null)
			{
				// The transition component is enabled before its den-arrival steps run. They get a
				// null callback, because the ward is set right below instead.
				house_den_transition_.enabled = true;
				house_den_transition_.ReachAtDenOperations(null);
			}
			SetActiveWard(ManorPartEnum.Den, notify_listeners);
		}

		private void SetActiveWard(ManorPartEnum ward, bool notify_listeners)
		{
			// The ward is stored even when listeners are not told, so pActiveWard always matches
			// the last jump or arrival.
			pActiveWard = ward;
			if (!notify_listeners)
			{
				return;
			}

			if (on_state_changed_ != null)
			{
				on_state_changed_.InvokeEvent(this, this, ward);
			}

			// FindObjectsOfType searches the whole scene on each ward change and returns only
			// active EntityComponents. Inactive ones miss the change.
			EntityComponent[] entities = FindObjectsOfType<EntityComponent>();
			for (int i = 0; i < entities.Length; i++)
			{
				entities[i].ManorStateChanged(this, ward);
			}
		}

		private static void SetAlpha(List<SpriteRenderer> renderers, float alpha)
		{
			for (int i = 0; i < renderers.Count; i++)
			{
				// Null entries in the serialized lists are skipped rather than throwing.
				if (renderers[i] != null)
				{
					renderers[i].SetAlpha(alpha);
				}
			}
		}

		private void ApplyActiveHandle()
		{
			// With no stack, or an empty one, nothing is applied and the last values stay as they
			// were.
			ManorManagerHandle handle = pControlHandleStack == null ? null : pControlHandleStack.pActiveHandle;
			if (handle == null)
			{
				return;
			}

			last_is_home_door_open_ = handle.pIsHomeDoorOpen;
			last_home_overlay_opacity_ = handle.pHomeOverlayOpacity;
			last_day_time_ = handle.pDayTime;

			// Only a change touches the renderers. For example, if the handle's den opacity
			// becomes 0.5 while the last was 1, every den renderer is set to 0.5 once, and later
			// frames at 0.5 skip the loop.
			if (last_house_general_opacity_ != handle.pHouseGeneralOpacity)
			{
				last_house_general_opacity_ = handle.pHouseGeneralOpacity;
				SetAlpha(house_general_renderers_, last_house_general_opacity_);
			}
			if (last_stairs_opacity_ != handle.pStairsOpacity)
			{
				last_stairs_opacity_ = handle.pStairsOpacity;
				SetAlpha(stairs_renderers_, last_stairs_opacity_);
			}
			if (last_den_opacity_ != handle.pDenOpacity)
			{
				last_den_opacity_ = handle.pDenOpacity;
				SetAlpha(den_renderers_, last_den_opacity_);
			}
			if (last_outdoor_wall_upper_opacity_ != handle.pOutdoorWallUpperOpacity)
			{
				last_outdoor_wall_upper_opacity_ = handle.pOutdoorWallUpperOpacity;
				SetAlpha(outdoor_wall_upper_renderers_, last_outdoor_wall_upper_opacity_);
			}
		}

		#endregion

		#region MonoBehaviour

		private void Awake()
		{
			sPrivateSingleton = this;
			// Every session starts in the house, so the first GoToDen starts a walk.
			pActiveWard = ManorPartEnum.House;
		}

		// The home objects (door, overlay, day and night) are updated by HomeObjectsManagerComponent.Update.
		private void LateUpdate()
		{
			// Runs after the Update pass, so the cached values reflect whichever handle is on top
			// once that frame's Updates are done.
			ApplyActiveHandle();
		}

		#endregion
	}
}
