/*
 * A clickable den portal for one chapter. While it is enabled and that place is unlocked, it
 * registers its UI element with the den loitering manager's navigation list and its clickable area
 * with the world-space UI. The area is shown only while the active manor ward is the Den.
 * Selection, either by the accept button outside the UIAccept cooldown or by a click, opens
 * character selection for the chapter.
 */
using UnityEngine;
using Priterix.UI;
using Priterix.InputHandling;
using Priterix.Morta;
using Priterix.King;
using Priterix.Utilities;
using Valrarel.Utilities;

namespace Priterix.Home
{
	public class DenPortal : MonoBehaviour, IUIElementController, IWorldSpaceClickableAreaUIController
	{
		#region Serialized Private Parameters
		[SerializeField]
		private MortaPlacesEnum chapter_;
			
		[SerializeField]
		private UIElement ui_element_;

		[SerializeField]
		private GameObject clickable_area_;

		[SerializeField]
		private Transform clickable_area_ref_;
		#endregion

		#region Private Parameters
		private BoxCollider2D box_collider_;
		#endregion

		#region Private Members
		private bool highlighted_;
		#endregion

		private void Awake()
		{
			box_collider_ = GetComponent<BoxCollider2D>();
			
			ui_element_.InitializeUIElement( this );
		}

		private void OnEnable()
		{
			// The same unlock check guards removal in OnDisable, so an element registered here is
			// the one unregistered there.
			if( ProfileDataComponent.sSingleton.IsPlaceUnlocked( chapter_ ) )
			{
				DenLoiteringManager.AddSlaveUIElement( ui_element_ );

				UIUtility.WorldSpace.AddClickableArea( this, clickable_area_ );
				
				// Activated, then immediately set from the current ward. Without a manor component
				// the ward defaults to House, which hides the area.
				clickable_area_.SetActive( true );

				if( ManorComponent.sSingleton != null )
				{
					OnManorStateChanged_EventHandler( null, ManorComponent.sSingleton.pActiveWard );
				}
				else
				{
					OnManorStateChanged_EventHandler( null, ManorPartEnum.House );
				}
			}
		}

		private void OnDisable()
		{
			if( ProfileDataComponent.sSingleton.IsPlaceUnlocked( chapter_ ) )
			{
				DenLoiteringManager.RemoveSlaveUIElement( ui_element_ );
				WorldSpaceCanvas.sSingleton.RemoveItem( this );
			}
		}

		public void OnManorStateChanged_EventHandler( object sender, object parameter )
		{
			// The parameter is unboxed as ManorPartEnum, so a null or differently typed parameter
			// throws.
			clickable_area_.SetActive( ProfileDataComponent.sSingleton.IsPlaceUnlocked( chapter_ ) && ( ( ManorPartEnum )parameter == ManorPartEnum.Den ) );
		}

		public void BecameBusy_EventHandler( object sender, object parameter ) 
		{
		}
		
		#region IUIElementController
		public bool DestroyUIWhenNotActive()
		{
			return false;
		}
		
		public string GetName()
		{
			return gameObject.name;
		}
		
		public void Highlighted()
		{
			highlighted_ = true;
		}
		
		public void Dehighlighted()
		{
			highlighted_ = false;
		}
		
		public void Selected()
		{
			Priterix.GameManager.GameFlowInterface.Scenes.Home.ShowCharacterSelectionMenu( chapter_ );
		}
		
		public bool IsEnabled()
		{
			return isActiveAndEnabled;
		}

		public UIElement GetUIElement()
		{
			return ui_element_;
		}

		public void UIFocusUpdate()
		{
			var accepted = InputFoundationComponent.sSingleton.pUIPackage.pAcceptButton.pJustPressed;

			// The cooldown starts before Selected, so repeat presses within the cooldown are
			// ignored.
			if( accepted && ( CooldownUtility.CoolingDown( "UIAccept" ) == false ) )
			{
				CooldownUtility.StartUIAcceptCooldown();
				Selected();
			}
		}

		public IMenu GetMenu()
		{
			return DenLoiteringManager.sSingleton;
		}

		public bool IsHighlighted()
		{
			return highlighted_;
		}
		
		public Vector3 GetWorldSpacePosition()
		{
			return clickable_area_ref_.position;
		}
		
		public bool IsActive()
		{
			// Also requires the box collider to be enabled, so disabling the collider takes the
			// area out of use without disabling the object.
			return gameObject != null && isActiveAndEnabled && box_collider_.enabled;
		}

		public void Click()
		{
			Selected();
		}

		public Vector2 GetSize()
		{
			return ( (Vector2)transform.position + box_collider_.offset ).FromCenterSize( box_collider_.size ).size;
		}
		
		public IUIElementController GetUIElementController()
		{
			return this;
		}

		#endregion
	}
}
