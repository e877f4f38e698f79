/*
 * The two schematics a playable character last had equipped (ProfileDataComponent keeps one per
 * character and saves them; the character select menu shows them in its two slots).
 */
using Priterix.Player;
using Valrarel.Data;

namespace Priterix.Workshop
{
	[System.Serializable]
	public class CharacterEquipementData
	{
		#region Fields

		[MementoField]
		public PlayerCharacterEnum character;

		[MementoField]
		public SchematicInventoryItemAsset ItemSlot1;

		[MementoField]
		public SchematicInventoryItemAsset ItemSlot2;

		#endregion
	}
}
