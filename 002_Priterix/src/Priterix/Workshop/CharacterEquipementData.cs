/*
 * The two schematics a playable character last had equipped (ProfileDataComponent keeps one per
 * character and saves them; the character select menu shows them in its two slots).
 */
using Priterix.Player;

namespace Priterix.Workshop
{
	[System.Serializable]
	public class CharacterEquipementData
	{
		#region Fields

		public PlayerCharacterEnum character;

		public SchematicInventoryItemAsset ItemSlot1;

		public SchematicInventoryItemAsset ItemSlot2;

		#endregion
	}
}
