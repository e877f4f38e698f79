/*
 * Navigable UI node: it links to neighbouring elements through navigations_, finds the neighbour
 * that best matches an input direction, and shows four corner borders when highlighted.
 * Initialization runs in Start unless manual_initialization_ is set. It caches the controller,
 * computes automatic directions and hides the borders. Until it runs, pController is null and
 * other elements skip this one when navigating. SetArea moves the element to a rectangle's center
 * and places the borders on its corners.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Valrarel.Utilities;
using Priterix.InputHandling;
using Priterix.GameManager;

namespace Priterix.UI
{
	public class UIElement : MonoBehaviour
	{
		[SerializeField]
		private bool manual_initialization_;
		/// <summary>
		/// Neighbour links; automatic directions are recomputed on initialization and on every
		/// GetNavigationTarget call.
		/// </summary>
		public List<UINavigationData> navigations_;

		[SerializeField]
		private Transform top_left_border_;
		[SerializeField]
		private Transform top_right_border_;
		[SerializeField]
		private Transform bottom_left_border_;
		[SerializeField]
		private Transform bottom_right_border_;

		[SerializeField]
		protected UnityEngine.MonoBehaviour controller_;
		[SerializeField]
		protected IUIElementController controller_cache_;

		private float x_distance_;
		private float y_distance_;
		
		private Vector2 center_;

		public IUIElementController pController
		{
			get
			{
				return controller_cache_;
			}
		}

		void Start()
		{
			if (!manual_initialization_)
			{
				InitializeUIElement();
			}
		}

		public void InitializeUIElement()
		{
			// A null controller_ means the controller is looked up on this same GameObject;
			// otherwise the assigned component must implement IUIElementController or the cast
			// throws.
			if (controller_ == null)
			{
				InitializeUIElement(GetComponent<IUIElementController>());
			}
			else
			{
				InitializeUIElement((IUIElementController)controller_);
			}
		}

		public void InitializeUIElement(IUIElementController controller)
		{
			this.controller_cache_ = controller;
			RefreshNavigationDirections();

			SetHighlighted(false);
		}

		private void RefreshNavigationDirections()
		{
			for (int i = 0; i < navigations_.Count; ++i)
			{
				RefreshDirection(navigations_[i]);
			}
		}

		/// <summary>
		/// Automatic directions are the world-space offset from this element to the target, with z
		/// dropped by the Vector2 assignment; manual ones keep their serialized value.
		/// </summary>
		public void RefreshDirection(UINavigationData nav)
		{
			if (!nav.manual_direction_)
				nav.direction_ = nav.target_.transform.position - transform.position;
		}

		/// <summary>
		/// Indices 0 to 3 are top-left, top-right, bottom-left and bottom-right, matching
		/// GetBorderVector; any other index throws.
		/// </summary>
		private Transform GetBorderTransform(int index)
		{
			switch (index)
			{
				case 0:
					return this.top_left_border_;

				case 1:
					return this.top_right_border_;

				case 2:
					return this.bottom_left_border_;

				case 3:
					return this.bottom_right_border_;
			}

			throw new Exception("index : " + index);
		}

		private Vector2 GetBorderVector(int index)
		{
			switch (index)
			{
				case 0:
					return new Vector2(-1f, 1f);

				case 1:
					return new Vector2(1f, 1f);

				case 2:
					return new Vector2(-1f, -1f);

				case 3:
					return new Vector2(1f, -1f);
			}

			throw new Exception("index : " + index);
		}

		/// <summary>
		/// This assumes that center (world space position) of this component is already set 
		/// </summary>
		private void UpdateBorderPositions()
		{
			// Each assigned corner goes to (±x_distance_, ±y_distance_) in local space, with signs
			// from GetBorderVector; unassigned corners are skipped.
			for (int i = 0; i < 4; ++i)
			{
				Transform border_transform = GetBorderTransform(i);
				if (border_transform != null)
				{
					Vector2 border_norm_vector = GetBorderVector(i);
					border_transform.localPosition = new Vector2(border_norm_vector.x * x_distance_, border_norm_vector.y * y_distance_);
				}
			}
			transform.position = center_;
		}

		/// <summary>
		/// Picks the enabled, initialized neighbour whose direction makes the smallest angle with
		/// the input, counting only angles below UIManager's maximum, and returns null if none
		/// qualifies. Example: with a maximum of 60 and input (1,0), neighbours at (1,1), which is
		/// 45 degrees, and (0,1), which is 90 degrees, give the first one. On equal angles the
		/// earlier entry wins because the test is strict.
		/// </summary>
		public UIElement GetNavigationTarget(Vector2 direction)
		{
			RefreshNavigationDirections();

			float minimum_angle = UIManager.sSingleton.pMaxNavigationAngle;
			UIElement closest_target = null;
			for (int i = 0; i < navigations_.Count; ++i)
			{
				IUIElementController ui_controller = navigations_[i].target_.pController;
				if (ui_controller != null && ui_controller.IsEnabled())
				{
					float angle = Vector2.Angle(direction, navigations_[i].direction_);
					if (angle < minimum_angle)
					{
						minimum_angle = angle;
						closest_target = navigations_[i].target_;
					}
				}
			}

			return closest_target;
		}

		/// <summary>
		/// Example: a Rect at (0,0) sized 100 by 40 gives center (50,20) and half extents 50 and
		/// 20, so the corners sit at local (±50, ±20).
		/// </summary>
		public void SetArea(Rect area)
		{
			center_ = area.center;
			x_distance_ = area.size.x / 2f;
			y_distance_ = area.size.y / 2f;

			UpdateBorderPositions();
		}

		/// <summary>
		/// Shows or hides every assigned corner border; the parameter is the highlight flag.
		/// </summary>
		public void SetHighlighted(bool is_selected)
		{
			for (int i = 0; i < 4; ++i)
			{
				Transform border = GetBorderTransform(i);
				if (border != null)
				{
					border.gameObject.SetActive(is_selected);
				}
			}
		}

		/// <summary>
		/// Removes only the first link from nav_owner that points at to_be_removed_ and reports
		/// whether one was found.
		/// </summary>
		public static bool RemoveElementFromNavigations(UIElement nav_owner, UIElement to_be_removed_)
		{
			for (int i = 0; i < nav_owner.navigations_.Count; ++i)
			{
				if (nav_owner.navigations_[i].target_ == to_be_removed_)
				{
					nav_owner.navigations_.RemoveAt(i);
					return true;
				}
			}
			return false;
		}

		public void MouseEnter_EventHandler(object sender, object parameter)
		{
			GameManagerComponent game_manager = GameManagerComponent.sSingleton;

			if (!Priterix.InputHandling.InputFoundationComponent.sSingleton.pUIPackage.pJoystickMode)
			{
			}
		}

		public void MouseExit_EventHandler(object sender, object parameter)
		{
			GameManagerComponent game_manager = GameManagerComponent.sSingleton;

			if (!Priterix.InputHandling.InputFoundationComponent.sSingleton.pUIPackage.pJoystickMode)
			{
			}

		}

		public void MouseUp_EventHandler(object sender, object parameter)
		{
			GameManagerComponent game_manager = GameManagerComponent.sSingleton;

			if (!Priterix.InputHandling.InputFoundationComponent.sSingleton.pUIPackage.pJoystickMode)
			{
			}

		}
	}

}
