/*
 * In play mode, each frame reads the active director handle from the stack and applies its
 * settings to rendering and UI. The render output mode and the UI manager's enabled flag are
 * written every frame. The HUD, loot HUD, cursor, world-space canvas and pause-permission states
 * are compared with their current values and changed only when they differ. Outside play mode
 * Update does nothing, and the singleton accessor falls back to a scene search.
 */
using Priterix.CameraManager;
using Priterix.UI;

using UnityEngine;

namespace Priterix.Director
{
	public class DirectorComponent : MonoBehaviour
	{
		#region Properties

		/// <summary>
		/// In play mode this returns the instance registered in Awake, which is null before Awake
		/// runs. Otherwise every access performs a fresh, uncached scene search.
		/// </summary>
		public static DirectorComponent sSingleton
		{
			get
			{
                DirectorComponent director = null;

                if (Application.isPlaying)
                {
                    director = sPrivateSingleton;
                }
                else
                {
                    director = FindObjectOfType<DirectorComponent>();
                }

                return director;
			}
		}

		public DirectorHandleStack pHandleStack
		{
			get
			{
				return handle_stack_;
			}
		}

		 public bool pIsOcclusionEnabled
		 {
			get
			{
				return handle_stack_.pActiveHandle.pIsOcclusionEnabled;
			}
		 }

		#endregion

		#region Methods

		private static DirectorComponent sPrivateSingleton;

        [SerializeField]
		private DirectorHandleStack handle_stack_;

        [SerializeField]
        private MouseCursor mouse_cursor_;

		[SerializeField]
		private RenderOutputManager render_output_;

		private void Awake()
		{			
            sPrivateSingleton = this;
		}

		private void Update()
		{
			UpdateUIAndDirector();
		}

		private void UpdateUIAndDirector()
		{
			if (Application.isPlaying)
			{
				//Request new values from handle
				DirectorHandle handle = handle_stack_.pActiveHandle;
				bool players_hud, loot_hud, cursor_hud, world_space_ui, pause_allowed;
                bool ui_manager_enabled;
                RenderOutputMode render_output;
				UIParameters ui = handle_stack_.pActiveHandle.pUI;
				players_hud = ui.pPlayersHUD;
				loot_hud = ui.pLootsHUD;
				cursor_hud = ui.pCursorHUD;
				world_space_ui = ui.pWorldSpaceUI;
				pause_allowed = handle_stack_.pActiveHandle.pIsPauseAlowed;
                ui_manager_enabled = ui.pUIManagerEnabled;
                render_output = handle.pRenderOutput;

				// Called every frame even when the mode has not changed, so the camera and video
				// player enabled flags are re-applied each frame.
				render_output_.UpdateMode(render_output);

				UIParliament ui_parliament = UIParliament.sSingleton;

				//Get current UI state
				bool players_hud_current = ui_parliament.pPlayersHUDState;
				bool loot_hud_current = ui_parliament.pLootHUD.GetState();
				bool cursor_hud_current = mouse_cursor_.pIsVisible;
				bool world_space_ui_current = ui_parliament.pWorldSpaceCanvas.GetState();
				bool pause_allowed_current = ui_parliament.pPauseMenu.pIsPauseAllowed;

				//Apply new if different
				if (players_hud != players_hud_current)
				{ 
					UIParliament.sSingleton.SetAllPlayerHUDsVisible(players_hud);
				}

				if (loot_hud != loot_hud_current)
				{
					ui_parliament.pLootHUD.SetHUDState(loot_hud);
				}

				// The cursor has no state setter, so the change goes through ShowCursor or
				// HideCursor, chosen by the cursor's current visibility.
				if (cursor_hud != cursor_hud_current)
				{
					if (cursor_hud)
					{
						mouse_cursor_.ShowCursor();
					}
					else
					{
						mouse_cursor_.HideCursor();
					}
				}

				if (world_space_ui != world_space_ui_current)
				{
					ui_parliament.pWorldSpaceCanvas.SetState(world_space_ui);
				}

				if (pause_allowed != pause_allowed_current)
				{
					ui_parliament.pPauseMenu.pIsPauseAllowed = pause_allowed;
				}                

                // Written every frame, unlike the compared states above.
                UIManager.sSingleton.pEnabled = ui_manager_enabled;
			}
		}
		#endregion
	}
}
