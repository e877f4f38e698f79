/*
 * One equipment slot of the character select menu: shows the schematic the selected character has
 * in it (no icon when empty) and, when selected, hands itself to CharacterEquipmentSlotsManager to
 * take the schematic of a joystick selection.
 */
using UnityEngine;
using UnityEngine.UI;
using Priterix.InputHandling;
using Priterix.Workshop;

namespace Priterix.UI
{
	public class CharacterEquipmentSlotComponent : MonoBehaviour, IUIElementController
	{
		#region Fields
		[SerializeField]
		private Image icon_;
		[SerializeField]
		private UIElement ui_element_;

		private SchematicInventoryItemAsset schematic_;
		private bool highlighted_;
		#endregion

		#region Properties
		public SchematicInventoryItemAsset pSchematic
		{
			get { return schematic_; }
		}
		#endregion

		#region Unity
		private void Awake()
		{
			ui_element_.InitializeUIElement(this);
		}
		#endregion

		#region Public
		public void ShowSchematic(SchematicInventoryItemAsset schematic)
		{
			schematic_ = schematic;
			icon_.enabled = schematic != null;
			if (schematic != null)
			{
				icon_.sprite = schematic.pThumbnail;
			}
		}
		#endregion

		#region IUIElementController
		public string GetName()
		{
			return "Character equipment slot - " + name;
		}

		public UIElement GetUIElement()
		{
			return ui_element_;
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
			CharacterEquipmentSlotsManager.sSingleton.SlotSelected(this);
		}

		public bool IsEnabled()
		{
			return isActiveAndEnabled;
		}

		public void UIFocusUpdate()
		{
			if (InputFoundationComponent.sSingleton.pUIPackage.pAcceptButton.pJustPressed)
			{
				CooldownUtility.StartUIAcceptCooldown();
				Selected();
			}
		}

		public IMenu GetMenu()
		{
			return CharacterSelectMenu.sSingleton;
		}

		public bool IsHighlighted()
		{
			return highlighted_;
		}
		#endregion
	}
}
