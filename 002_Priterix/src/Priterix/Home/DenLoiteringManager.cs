/*
 * Moves a camera handle around the home den, aiming it with either the loitering stick, the
 * highlighted UI element or the mouse, and clamps it inside a rectangle. It also keeps one static
 * list of UI elements in which every member gets automatic navigation links to every other member.
 * Awake disables the component, so FixedUpdate only runs once something enables it. Each fixed
 * step picks the aim centre (custom or origin), works out an aim offset, lerps the camera part of
 * the way towards centre plus scaled aim, then clamps it against limits recomputed from the camera
 * size and screen aspect.
 */
using UnityEngine;
using System.Collections.Generic;
using Priterix.CameraManager;
using Priterix.InputHandling;
using Priterix.UI;

namespace Priterix.Home
{
	public class DenLoiteringManager : MonoBehaviour, IMenu
	{
		#region Private Constant Parameters
		/// <summary>
		/// Used as the lerp fraction after scaling by the level delta time: with a delta of 0.02
		/// the camera covers 1.6% of the remaining distance per step.
		/// </summary>
		private const float cHomeDampFactor = .8f;
		#endregion
		
		#region Public Static Parameters
		public static DenLoiteringManager sSingleton { get; private set; }
		#endregion
		
		#region Private Static Parameters
		/// <summary>
		/// Static, so it is shared by every instance and by the den portals that register through
		/// AddSlaveUIElement.
		/// </summary>
		private static List<UIElement> ui_elements_ = new List<UIElement>();
		#endregion
		
		#region Serialized Private Parameters
		[SerializeField]
		private CameraHandle camera_handle_;
		
		[SerializeField]
		private Vector2 max_boundary_;
		
		[SerializeField]
		private Vector2 min_boundary_;

		[SerializeField]
		private bool is_center_custom_;

		[SerializeField]
		private Vector2 custom_center_;
		#endregion
		
		#region Private Members
		/// <summary>
		/// Per-axis multiplier on the aim offset, reaching further vertically: an aim of (2, 2)
		/// becomes an offset of (1.7, 2.6).
		/// </summary>
		private Vector2 home_aim_factor_ = new Vector2(0.85f, 1.3f);
		private Transform handle_transform_;
		
		private Vector2 camera_aim_center_position_;
		
		/// <summary>
		/// Recomputed on every ApplyLimits call, so changes to camera size, screen size or
		/// boundaries apply on the next step.
		/// </summary>
		private Vector2 current_min_limit_;
		private Vector2 current_max_limit_;
		#endregion

		/// <summary>
		/// Read by FixedUpdate, so the new centre applies from the next fixed step.
		/// </summary>
		public void SetCustomizedCenter(Vector2 center)
		{
			is_center_custom_ = true;
			custom_center_ = center;
		}

		public void SetDefaultCenter()
		{
			is_center_custom_ = false;
		}
		
		public void SetHomeState( bool home_state )
		{
			if( home_state )
			{
				camera_handle_.Push();
			}
			else
			{
				camera_handle_.Pop();
			}
		}
		
		/// <summary>
		/// Appends the element, then links it both ways with each element that was already in the
		/// list; the loop stops at Count - 1 so the new last entry is not linked to itself. Adding
		/// a third element to a list of two creates four navigation entries.
		/// </summary>
		static public void AddSlaveUIElement( UIElement element )
		{
			ui_elements_.Add( element );
			
			for( int i = 0; i < ui_elements_.Count - 1; i++ )
			{
				UINavigationData data = new UINavigationData();
				data.target_ = element;
				data.manual_direction_ = false;

				ui_elements_[i].navigations_.Add( data );
				ui_elements_[i].RefreshDirection( data );

				data = new UINavigationData();
				data.target_ = ui_elements_[i];
				data.manual_direction_ = false;

				element.navigations_.Add( data );
				element.RefreshDirection( data );
			}
		}
		
		/// <summary>
		/// Drops the element from the list, strips every remaining element's links to it, then
		/// strips its own links to elements still listed. Links to targets outside the list stay.
		/// Both loops run backwards so RemoveAt does not skip entries.
		/// </summary>
		static public void RemoveSlaveUIElement( UIElement element )
		{
			ui_elements_.Remove( element );
			
			for( int i = 0; i < ui_elements_.Count; i++ )
			{
				for( int j = ui_elements_[i].navigations_.Count - 1; j >= 0; j-- )
				{
					if( ui_elements_[i].navigations_[j].target_ == element )
					{
						ui_elements_[i].navigations_.RemoveAt( j );
					}
				}
			}

			for( int i = element.navigations_.Count - 1; i >= 0; i-- )
			{
				if( ui_elements_.Contains( element.navigations_[i].target_ ) )
				{
					element.navigations_.RemoveAt( i );
				}
			}
		}
		
		/// <summary>
		/// The first placement after activation snaps. The OnUsed handler then switches the handle
		/// to lerp mode and unsubscribes itself, so it fires once per activation.
		/// </summary>
		private void Camera_handle__OnActivated( CameraHandle camera_handle )
		{
			camera_handle_.SetDefaultImmediateMode();
			camera_handle_.OnUsed += Camera_handle__OnUsed;
		}

		private void Camera_handle__OnUsed( CameraHandle camera_handle )
		{
			camera_handle_.SetDefaultLerpMode();
			camera_handle_.OnUsed -= Camera_handle__OnUsed;
		}

		/// <summary>
		/// The most recently awakened instance becomes the singleton that the den portals return as
		/// their menu.
		/// </summary>
		private void Awake()
		{
			sSingleton = this;

			camera_handle_.OnActivated += Camera_handle__OnActivated;
			
			enabled = false;
		}

		private void FixedUpdate()
		{
			if (is_center_custom_)
				camera_aim_center_position_ = custom_center_;
			else
				camera_aim_center_position_ = Vector2.zero;

			// Forced to zero on every step while this component is enabled.
			camera_handle_.pScreenOverlayIntensity = 0f;
			
			UpdateCameraPosition();
		}

		private void OnDestroy()
		{
			if( UI.UIManager.sSingleton != null )
			{
				// Passes the static singleton rather than this instance.
				UI.UIManager.sSingleton.RemoveUIMenuAll( sSingleton );
			}
		}

		private void UpdateCameraPosition()
		{
			Vector2 aim_position;

			if( InputFoundationComponent.sSingleton.pUIPackage.pJoystickMode )
			{
				var position_entry = InputFoundationComponent.sSingleton.pUIPackage.pLoiteringData;
				position_entry.GetValue( null );

				// With the stick active, its value times ten is the aim: full deflection of (1, 0)
				// gives an aim of (10, 0), which becomes an offset of 8.5 after the aim factor.
				if( position_entry.pActive )
				{
					aim_position = position_entry.GetValue( null ) * 10f;
				}
				else
				{
					// Without stick input, the camera leans towards the highlighted element of
					// this menu, measured from the camera.
					aim_position = UIManager.sSingleton.GetHighlightedElementForMenu( this ).transform.position - camera_handle_.pTransform.position;
				}
			}
			else
			{
				var mouse_position = Input.mousePosition;
				// Clamping to the window keeps an off-screen cursor from pulling the camera past
				// the screen edges before the world conversion.
				var clamped_mouse_position = new Vector2( Mathf.Clamp( mouse_position.x, 0, Screen.width ), Mathf.Clamp( mouse_position.y, 0, Screen.height ) );
				aim_position = CameraManagerComponent.sSingleton.ScreenToWorldPoint( clamped_mouse_position ) - camera_handle_.pTransform.position;
			}

			// Camera at (0, 0), centre zero and aim (10, 0) give a target of (8.5, 0), which the
			// camera approaches by the damped fraction.
			var target_position = Vector3.Lerp( camera_handle_.pTransform.position, GetAimedTargetPosition( camera_aim_center_position_, aim_position, home_aim_factor_ ), cHomeDampFactor * Time.pLevel.pDeltaTime );

			var limited_target_position = ApplyLimits( target_position );
			
			camera_handle_.pTransform.position = limited_target_position;
		}
		
		private Vector3 GetAimedTargetPosition( Vector3 target_position, Vector2 aim, Vector2 aim_factor )
		{
			// Z is always zero, whatever depth the inputs carry.
			return new Vector3( target_position.x + aim_factor.x * aim.x, target_position.y + aim_factor.y * aim.y, 0f );
		}

		private void CalculateCurrentHomeLimits()
		{
			// Extents come out as (aspect × camera size, camera size). With a size of 5 on a 16:9
			// screen they are (8.89, 5), so the whole view stays inside the boundaries.
			var half_height = camera_handle_.pCameraSize * 2f;
			var half_width = (float)Screen.width / (float)Screen.height * half_height;
			
			var centered_extents = new Vector2 ( half_width / 2f, half_height / 2f );
			
			current_min_limit_ = min_boundary_ + centered_extents;
			current_max_limit_ = max_boundary_ - centered_extents;
		}

		private Vector3 ApplyLimits( Vector3 camera_position )
		{			
			CalculateCurrentHomeLimits();
			
			// Max is applied before Min on each axis, so when the boundaries are narrower than the
			// view (min limit above max limit) the max limit wins.
			camera_position.x = Mathf.Max( camera_position.x, current_min_limit_.x );
			camera_position.x = Mathf.Min( camera_position.x, current_max_limit_.x );
			camera_position.y = Mathf.Max( camera_position.y, current_min_limit_.y );
			camera_position.y = Mathf.Min( camera_position.y, current_max_limit_.y );
			
			return camera_position;
		}
		
		/// <summary>
		/// Uses a fixed 16:9 aspect, not the screen's. It makes the current view's left edge the
		/// left boundary: with size 5 at x = 0, the boundary becomes -8.89.
		/// </summary>
		public void SetLeft()
		{
			var half_height = camera_handle_.pCameraSize * 2f;
			var half_width = 1.7777778f * half_height;
			min_boundary_.x = camera_handle_.transform.position.x - half_width / 2f;
		}
		
		public void SetRight()
		{
			var half_height = camera_handle_.pCameraSize * 2f;
			var half_width = 1.7777778f * half_height;
			max_boundary_.x = camera_handle_.transform.position.x + half_width / 2f;
		}
		
		/// <summary>
		/// The vertical extent is the camera size, so the top boundary becomes the current view's
		/// top edge.
		/// </summary>
		public void SetTop()
		{
			var half_height = camera_handle_.pCameraSize * 2f;
			max_boundary_.y = camera_handle_.transform.position.y + half_height / 2f;
		}
		
		public void SetBottom()
		{
			var half_height = camera_handle_.pCameraSize * 2f;
			min_boundary_.y = camera_handle_.transform.position.y - half_height / 2f;
		}
		/// <summary>
		/// The IMenu focus hooks do nothing, and ActiveMenuUpdate always returns true.
		/// </summary>
		public void MenuCameUnderFocus()
		{

		}

		public void MenuExitedFocus()
		{
		}

		public bool ActiveMenuUpdate()
		{
			return true;
		}
	}
}
