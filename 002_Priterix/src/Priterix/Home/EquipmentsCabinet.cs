/*
 * A clickable cabinet that opens the workshop menu. It is registered with the home loitering
 * manager's navigation and the world-space UI only while the inventory holds any schematic item.
 * Its area is shown only when the active ward is House. Selection works through the accept button,
 * subject to IsEnabled and the UIAccept cooldown, or through a click.
 */
using UnityEngine;
using Priterix.UI;
using Priterix.Inventory;
using Priterix.Workshop;
using Valrarel.Pool;
using Valrarel.Utilities;
using UnityEngine.UI;
using Priterix.InputHandling;
using Priterix.Utilities;
using Priterix.LevelGeneration;

namespace Priterix.Home
{
	public class EquipmentsCabinet : MonoBehaviour, IUIElementController, IWorldSpaceClickableAreaUIController
	{	
		#region Serialized Parameters
		[SerializeField]
		private UIElement ui_element_;
		#endregion

		#region Private Parameters
		private BoxCollider2D box_collider_;
		#endregion

		#region Serialized Private Parameters
		[SerializeField]
		private UnityEngine.UI.Image clickable_area_;

		[SerializeField]
		private Transform clickable_area_ref_;
		#endregion

		#region Private Members
		private bool highlighted_;
		#endregion

		private void Awake()
		{
			box_collider_ = GetComponent<BoxCollider2D>();

			ui_element_.InitializeUIElement( this );
		}

		public void OnEnable()
		{
			// The predicate accepts every item, so any SchematicInventoryItemAsset counts.
			// OnDisable repeats the check, so unregistering happens only if a schematic is still
			// held then.
			if( InventoryComponent.sSingleton.GetItemOfType<SchematicInventoryItemAsset>( (i) => { return true; } ) != null )
			{
				HomeLoiteringManager.AddSlaveUIElement( ui_element_ );

				Priterix.Utilities.UIUtility.WorldSpace.AddClickableArea( this, clickable_area_.gameObject );

				// Without a manor component the ward defaults to House, which shows the area
				// whenever a schematic is held.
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
			if( InventoryComponent.sSingleton.GetItemOfType<SchematicInventoryItemAsset>( ( i ) => { return true; } ) != null )
			{
				HomeLoiteringManager.RemoveSlaveUIElement( ui_element_ );
				WorldSpaceCanvas.sSingleton.RemoveItem( this );
			}
		}

		public void OnManorStateChanged_EventHandler( object sender, object parameter )
		{
			var schematic = InventoryComponent.sSingleton.GetItemOfType<SchematicInventoryItemAsset>( ( i ) => { return true; } );

			// The schematic is looked up again on every ward change, so the area follows the
			// current inventory.
			clickable_area_.gameObject.SetActive( schematic != null && ( ManorPartEnum )parameter == ManorPartEnum.House );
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

		public bool IsEnabled()
		{
			// Fetches any Collider2D on each call, whereas IsActive uses the box collider cached
			// in Awake.
			return isActiveAndEnabled && GetComponent<Collider2D>().enabled;
		}

		public void Selected()
		{
			Priterix.GameManager.GameFlowInterface.Scenes.Home.ShowWorkshopMenu();
		}

		public bool IsHighlighted()
		{
			return highlighted_;
		}

		public UIElement GetUIElement()
		{
			return ui_element_;
		}

		public void UIFocusUpdate()
		{
			var accepted = InputFoundationComponent.sSingleton.pUIPackage.pAcceptButton.pJustPressed;

			// Unlike a plain accept, the press is ignored while the collider is disabled.
			if( IsEnabled() && ( CooldownUtility.CoolingDown( "UIAccept" )==false) && accepted )
			{
				CooldownUtility.StartUIAcceptCooldown();
				Selected();
			}
		}

		public IMenu GetMenu()
		{
			return HomeLoiteringManager.sSingleton;
		}
		
		public Vector3 GetWorldSpacePosition()
		{
			return clickable_area_ref_.position;
		}
		
		public bool IsActive()
		{
			return isActiveAndEnabled && box_collider_.enabled;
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
