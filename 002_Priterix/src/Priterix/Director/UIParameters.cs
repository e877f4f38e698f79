/*
 * Serializable set of six UI visibility flags exposed through getters. Clone copies every field
 * into a new instance, and ObjectClone returns that copy as object.
 */
using Valrarel;
using System;
using UnityEngine;

namespace Priterix.Director
{
	[Serializable]
	public class UIParameters : IValrarelClonable<UIParameters>
	{
		#region Properties

		public bool pPlayersHUD
		{
			get
			{
				return players_hud;
			}
		}

		public bool pLootsHUD
		{
			get
			{
				return loots_hud;
			}
		}

		public bool pCursorHUD
		{
			get
			{
				return cursor_visible;
			}
		}

		public bool pWorldSpaceUI
		{
			get
			{
				return world_space_ui_;
			}
		}

		public bool pUIManagerEnabled
		{
			get
			{
				return ui_manager_enabled_;
			}
		}

        public bool pMinimap
        {
            get
            {
                return minimap_;
            }
        }

		#endregion

		#region Methods

		public object ObjectClone()
		{
			return Clone();
		}

		/// <summary>
		/// Copies field by field, so a flag added to this class must also be added here or clones
		/// will leave it false.
		/// </summary>
		public UIParameters Clone()
		{
			return
				new UIParameters
				{
					players_hud = this.players_hud,
					loots_hud = this.loots_hud,
					cursor_visible = this.cursor_visible,
					world_space_ui_ = this.world_space_ui_,
					ui_manager_enabled_ = this.ui_manager_enabled_,
                    minimap_ = this.minimap_
				};

		}
		#endregion

		#region Fields

		[SerializeField]
		private bool players_hud;

		[SerializeField]
		private bool loots_hud;

		[SerializeField]
		private bool cursor_visible;

		[SerializeField]
		private bool world_space_ui_;

		[SerializeField]
		private bool ui_manager_enabled_;

        [SerializeField]
        private bool minimap_;
		#endregion
	}
}
