/*
 * A scene-level hub holding references to the UI camera, the loot HUD, the world-space canvas, the
 * pause menu and one HUD per player. Player HUDs are addressed by casting the player's number enum
 * to an array index, so the serialized array's order must follow that enum. The bulk calls apply
 * visibility or disabling to every HUD and record the last state in pPlayersHUDState.
 */
using UnityEngine;
using Priterix.Player;

namespace Priterix.UI
{
    public class UIParliament : MonoBehaviour
    {
        private static UIParliament sPrivateSingleton;
        private static UIParliament sEditorPrivateSingleton;
        /// <summary>
        /// In play mode this returns the instance set in Awake. In the editor it searches the scene
        /// and caches the result, searching again only while the cache is null.
        /// </summary>
        public static UIParliament sSingleton
        {
            get
            {
                if (Application.isPlaying)
                    return sPrivateSingleton;

                if (sEditorPrivateSingleton == null)
                    sEditorPrivateSingleton = FindObjectOfType<UIParliament>();
                return sEditorPrivateSingleton;
            }
        }
        [SerializeField]
        private Camera ui_camera_;
        public Camera pUICamera { get => ui_camera_; }

        [SerializeField]
        private LootsHUDComponent loot_hud_;
        public LootsHUDComponent pLootHUD { get => loot_hud_; }

        [SerializeField]
        private WorldSpaceCanvas world_space_canvas_;
        public WorldSpaceCanvas pWorldSpaceCanvas { get => world_space_canvas_; }

        [SerializeField]
        private PauseMenuComponent pause_menu_;
        public PauseMenuComponent pPauseMenu { get => pause_menu_; }

        [SerializeField]
        private PlayerHUDComponent[] players_hud_;

        public void InitializePlayerHUD(PlayerBase player)
        {
            // For example, a player whose number enum value is 1 uses players_hud_[1].
            int player_number_int = (int)player.pPlayerDescription.pPlayerNumberEnum;
            players_hud_[player_number_int].InitializePlayerHUD(player);
        }

        public void RefreshAbilityHUDIcons(PlayerNumberEnum number)
        {
            int player_number_int = (int)number;
            // Refreshes a fixed three ability slots, indices 0 to 2, on that player's HUD.
            for (int i = 0; i < 3; i++)
            {
                players_hud_[player_number_int].GetAbilityHUD(i).RefreshImage();
            }
        }

        public void FinalizePlayerHUD(PlayerBase player)
        {
            int player_number_int = (int)player.pPlayerDescription.pPlayerNumberEnum;
            players_hud_[player_number_int].FinalizeForPool(player);
        }

        public void DisableAllPlayerHUDs()
        {
            // Records false, the same value SetAllPlayerHUDsVisible(false) would record.
            pPlayersHUDState = false;
            for (int i = 0; i < players_hud_.Length; i++)
            {
                players_hud_[i].Disable();
            }
        }

        public bool pPlayersHUDState { get; private set; }
        public void SetAllPlayerHUDsVisible(bool visible)
        {
            pPlayersHUDState = visible;
            for (int i = 0; i < players_hud_.Length; i++)
            {
                players_hud_[i].SetVisible(visible);
            }
        }

        void Awake()
        {
            sPrivateSingleton = this;
        }
    }
}
