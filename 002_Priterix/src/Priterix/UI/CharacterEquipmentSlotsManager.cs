/*
 * The equipment slots of the character select menu: pSlots holds the slots in slot-number order
 * (slot 0 shows ItemSlot1, slot 1 ItemSlot2). With a joystick a schematic is placed in two steps:
 * StartJoysticSelection keeps the schematic picked in the inventory tab and moves the highlight to
 * the first slot, and the slot selected next equips it for the selected character.
 */
using System.Collections.Generic;
using UnityEngine;
using Priterix.King;
using Priterix.Workshop;

namespace Priterix.UI
{
	public class CharacterEquipmentSlotsManager : MonoBehaviour
	{
		#region Static
		public static CharacterEquipmentSlotsManager sSingleton { get; private set; }
		#endregion

		#region Fields
		[SerializeField]
		private List<CharacterEquipmentSlotComponent> slots_;

		/// <summary>
		/// The schematic waiting for a slot, null when no joystick selection is going on.
		/// </summary>
		private SchematicInventoryItemAsset selecting_schematic_;
		#endregion

		#region Properties
		public List<CharacterEquipmentSlotComponent> pSlots
		{
			get { return slots_; }
		}
		#endregion

		#region Unity
		private void Awake()
		{
			sSingleton = this;
		}
		#endregion

		#region Public
		public void StartJoysticSelection(SchematicInventoryItemAsset schematic)
		{
			selecting_schematic_ = schematic;
			UIManager.sSingleton.ForceNavigationInMenu(CharacterSelectMenu.sSingleton, slots_[0].GetUIElement());
		}

		/// <summary>
		/// Called by a slot when it is selected: equips the schematic of the joystick selection in it.
		/// </summary>
		public void SlotSelected(CharacterEquipmentSlotComponent slot)
		{
			if (selecting_schematic_ == null)
			{
				return;
			}

			CharacterSelectMenu menu = CharacterSelectMenu.sSingleton;
			ProfileDataComponent.sSingleton.SetCharacterEquipment(menu.pSelectedCharacterEnum, selecting_schematic_, slots_.IndexOf(slot));
			selecting_schematic_ = null;
			menu.RefreshEquipments();
		}
		#endregion
	}
}
