/*
 * Makes an object that either shows lore or drops loot when used. It picks a random lore asset on
 * Start and whenever it is released. pLorable, set by LoreFictionLoreDistributor, decides which
 * outcome an interaction has.
 */
using Valrarel.Utilities;
using System;
using UnityEngine;
using Priterix.Castle;
using Priterix.GameManager;
using Priterix.Inventory;
using Priterix.InputHandling;
using Priterix.Utilities;

namespace Priterix.Objects
{
    public class LoreFictionInteractableComponent : MonoBehaviour
    {

        private string[] lore_content_;
        private string header_string_;

        [SerializeField]
        private InGameInteractibleComponent interactible_;    

        private bool lorable_;
        public bool pLorable
        {
            get
            {
                return lorable_;
            }
            set
            {
                lorable_ = value;
            }
        }

        Loot.LootDropperComponent loot_;

        private void Start()
        {
            AquireData();
            loot_ = GetComponent<Loot.LootDropperComponent>();
        }

        public void OnRelease(object sender, object parameter)
        {
            AquireData();
            interactible_.enabled = true;
        }

        private void AquireData()
        {
            LoreFictionAsset[] _loreFictionAssets = CargoComponent.sSingleton.pLoreFictionAssets;
            int _rn = UnityEngine.Random.Range(0, _loreFictionAssets.Length);
            // Needs at least one asset in CargoComponent's list; the int Range picks any index
            // from 0 to Length-1.
            lore_content_ = _loreFictionAssets[_rn].GetLoreStrings();
            header_string_ = _loreFictionAssets[_rn].header;
        }

        public void OnInteract(object sender, object parameter)
        {
            if (lorable_)
            {
                // The popup reads these when it refreshes its page, so they are set before the
                // popup is requested.
                LoreFictionPopUp.sSingleton.pLoreStrings = lore_content_;
                LoreFictionPopUp.sSingleton.pHeaderString = header_string_;

                GameFlowInterface.Scenes.ShowLoreFictionPopup();
            }
            else
            {
                // A non-lore object drops its loot once and then turns off interaction until it is
                // released again.
                loot_.Drop(parameter as MonoBehaviour, Vector2.down);

                interactible_.enabled = false;
            }
        }
    }
}
