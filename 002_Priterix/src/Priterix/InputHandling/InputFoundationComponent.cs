/*
 * The input foundation: holds the menus' input pack and one input pack for each player, which the
 * menus and the player input controllers read. Without packs set in the scene, Awake sets up the
 * keyboard and mouse layout below (menus: arrows, E accept, X cancel, P pause, I / D increase /
 * decrease, T / R next / previous tab; player: arrows move, the mouse aims, left / right mouse
 * button primary / secondary attack, A ability, S roll, G relic, E interaction, H soul sacrifice).
 */
using System.Collections.Generic;
using UnityEngine;

namespace Priterix.InputHandling
{
	public class InputFoundationComponent : MonoBehaviour
	{
		#region Static
		public static InputFoundationComponent sSingleton { get; private set; }
		#endregion

		#region Fields
		[SerializeField]
		private UIInputMappingPack ui_package_;

		/// <summary>
		/// One pack for each player, in PlayerNumberEnum order
		/// </summary>
		[SerializeField]
		private List<CharacterInputMappingPack> character_packs_ = new List<CharacterInputMappingPack>();
		#endregion

		#region Properties
		public UIInputMappingPack pUIPackage { get { return ui_package_; } }
		#endregion

		#region Unity Callbacks
		private void Awake()
		{
			sSingleton = this;

			if (ui_package_ == null)
			{
				ui_package_ = CreateDefaultUIPackage();
			}
			if (character_packs_ == null)
			{
				character_packs_ = new List<CharacterInputMappingPack>();
			}
			if (character_packs_.Count == 0)
			{
				character_packs_.Add(CreateDefaultCharacterPack());
			}
		}
		#endregion

		#region Methods
		/// <summary>
		/// The input pack of the player of that index (PlayerNumberEnum)
		/// </summary>
		public CharacterInputMappingPack GetCharacterPack(int index)
		{
			return character_packs_[index];
		}

		private static UIInputMappingPack CreateDefaultUIPackage()
		{
			return new UIInputMappingPack(false,
				new Vector2InputMappingEntry(KeyCode.UpArrow, KeyCode.DownArrow, KeyCode.LeftArrow, KeyCode.RightArrow),
				new ButtonWrapper(KeyCode.E),
				new ButtonWrapper(KeyCode.X),
				new ButtonWrapper(KeyCode.P),
				new ButtonWrapper(KeyCode.I),
				new ButtonWrapper(KeyCode.D),
				new ButtonWrapper(KeyCode.T),
				new ButtonWrapper(KeyCode.R),
				new Vector2InputMappingEntry(Vec2InputType.RelativeMousePos));
		}

		private static CharacterInputMappingPack CreateDefaultCharacterPack()
		{
			ButtonWrapper[] buttons = new ButtonWrapper[(int)CharacterControlButton.COUNT];
			buttons[(int)CharacterControlButton.PrimaryAttack] = new ButtonWrapper(0);
			buttons[(int)CharacterControlButton.SecondaryAttack] = new ButtonWrapper(1);
			buttons[(int)CharacterControlButton.Ability] = new ButtonWrapper(KeyCode.A);
			buttons[(int)CharacterControlButton.Roll] = new ButtonWrapper(KeyCode.S);
			buttons[(int)CharacterControlButton.Relic] = new ButtonWrapper(KeyCode.G);
			buttons[(int)CharacterControlButton.Interaction] = new ButtonWrapper(KeyCode.E);
			buttons[(int)CharacterControlButton.Back] = new ButtonWrapper(KeyCode.X);
			buttons[(int)CharacterControlButton.NextTab] = new ButtonWrapper(KeyCode.T);
			buttons[(int)CharacterControlButton.PrevTab] = new ButtonWrapper(KeyCode.R);
			buttons[(int)CharacterControlButton.Pause] = new ButtonWrapper(KeyCode.P);
			buttons[(int)CharacterControlButton.SoulSacrifice] = new ButtonWrapper(KeyCode.H);

			return new CharacterInputMappingPack(false, buttons,
				new Vector2InputMappingEntry(KeyCode.UpArrow, KeyCode.DownArrow, KeyCode.LeftArrow, KeyCode.RightArrow),
				new Vector2InputMappingEntry(Vec2InputType.RelativeMousePos),
				new Vector2InputMappingEntry(Vec2InputType.RelativeMousePos));
		}
		#endregion
	}
}
