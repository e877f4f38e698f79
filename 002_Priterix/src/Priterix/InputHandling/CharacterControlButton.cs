/*
 * Identifies each character control button by a fixed index starting at 0.
 */
using UnityEngine;
using Priterix.GameManager;
using Valrarel;
using Priterix;
using Priterix.Player;

namespace Priterix.InputHandling {
	public enum CharacterControlButton {
		PrimaryAttack = 0x00,
		SecondaryAttack = 0x01,
		Ability = 0x02,
		Roll = 0x03,
		Relic = 0x04,
		Interaction = 0x05,
		Back = 0x06,
		NextTab = 0x07,
		PrevTab = 0x08,
		Pause = 0x09,
		SoulSacrifice = 0x0A,
		/// <summary>
		/// COUNT is 11, which equals the number of buttons listed above it.
		/// </summary>
		COUNT = 0x0B,
	};
}
