/*
 * Who a player is: the character it plays and the player number (the input pack it reads). The
 * game manager keeps one per player, and a player keeps the one it was started with.
 */
using System;
using UnityEngine;

namespace Priterix.Player
{
	[Serializable]
	public class PlayerDescription
	{
		#region <serialized>

		[SerializeField] private PlayerNumberEnum player_number_enum_;

		[SerializeField] private PlayerCharacterEnum player_character_enum_ = PlayerCharacterEnum.NO_ONE;

		#endregion </serialized>

		#region <public>

		public PlayerDescription()
		{
		}

		public PlayerDescription(PlayerNumberEnum player_number_enum, PlayerCharacterEnum player_character_enum)
		{
			this.player_number_enum_ = player_number_enum;
			this.player_character_enum_ = player_character_enum;
		}

		public PlayerNumberEnum pPlayerNumberEnum
		{
			get { return this.player_number_enum_; }
		}

		public PlayerCharacterEnum pPlayerCharacterEnum
		{
			get { return this.player_character_enum_; }
		}

		public void Set(PlayerDescription other)
		{
			this.player_number_enum_ = other.player_number_enum_;
			this.player_character_enum_ = other.player_character_enum_;
		}

		#endregion </public>
	}
}
