/*
 * Wires up the map of places. In Start, each listed place gets a click action that asks the home
 * scene flow to go to that place with the profile's last selected character. Start also caches the
 * game manager and subscribes an empty handler to its pause-state event, so it relies on that
 * manager's singleton already being set by then.
 */
using Valrarel.Handle;
using UnityEngine;
using Priterix.CameraManager;
using Priterix.GameManager;
using Priterix.LevelGeneration;
using System.Collections.Generic;

namespace Priterix.Morta
{
    public class MortaMenuManager : MonoBehaviour
    {
        [SerializeField]
        GameObject menu_contents_parent_;
        [SerializeField]
        CameraManager.CameraHandle camera_handle_;
        [SerializeField]
        MortaPlaceComponent home_place_;
        [SerializeField]
        Valrarel.Handle.PrefabHandle place_clickable_pool_key_;
        [SerializeField]
        UI.UIManager ui_manager_;
        [SerializeField]
        List<MortaPlaceComponent> all_morta_places_; 

        GameManagerComponent game_state_manager_component_;

        bool is_entered_morta_menu_;

        public static MortaMenuManager sSingleton { get; private set; }

        public ScenePackage pActiveScenePackage { get; private set; }

        private void Awake() => sSingleton = this;

        void Start()
        {
            game_state_manager_component_ = GameManagerComponent.sSingleton;
            game_state_manager_component_.OnPauseStateChanged += game_state_manager_component__OnPauseStateChanged;
            foreach (MortaPlaceComponent morta_place in all_morta_places_)
            {
                // Each foreach iteration gets a fresh variable in C#, so each lambda reads its own
                // place's enum.
                AddClickableInPlace(morta_place, () => GameFlowInterface.Scenes.Home.GoToMorta(King.ProfileDataComponent.sSingleton.pLastSelectedChar, morta_place.pMortaPlaceEnum));
            }
        }

        void game_state_manager_component__OnPauseStateChanged(bool is_paused)
        {
        }

        void AddClickableInPlace(MortaPlaceComponent morta_place, System.Action on_clicked)
        {
            morta_place.InitializeOnClicked(on_clicked);
        }
    }
}
