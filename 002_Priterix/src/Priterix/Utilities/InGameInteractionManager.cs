/*
 * Sits next to a PlayerBase and tracks which interactibles are in range. It picks the nearest one
 * as the active target and shows a world-space icon for it. Interactibles add and remove
 * themselves. Update picks the nearest one again each frame. SetActiveInteractible swaps the icon
 * on WorldSpaceCanvas only when the target changes. TryToInteract acts on the current target.
 * Targets that need a soul are checked against the inventory and passed to the player's state
 * machine, instead of being run directly.
 */
namespace Priterix.Utilities {
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using UnityEngine;
    using Priterix.Player;
    using Priterix.Inventory;
    using Priterix.Loot;
    using Priterix.UI;

    public class InGameInteractionManager : MonoBehaviour {

        private WorldSpaceIconUIComponent icon_;
        private InGameInteractibleComponent active_interactable_; 
        private List<InGameInteractibleComponent> interactibles_;
        public event System.Action OnSoulReuiredInteractionFailed;
        public event System.Action OnSoulReuiredInteractionSuccess;

        /// <summary>
        /// Read-only view over the same list, so outside code sees changes but cannot add or remove
        /// entries.
        /// </summary>
        public ReadOnlyCollection<InGameInteractibleComponent> pReadonlyInteractables { get; private set; }
        private PlayerBase player_;

        public void AddInteractible(InGameInteractibleComponent interactible) {
            interactibles_.Add(interactible);
            // The first entry becomes active at once instead of waiting a frame for Update; later
            // entries get their turn only through the distance check.
            if (interactibles_.Count == 1) {
                SetActiveInteractible(interactible);
            }
        }

        public void RemoveInteractible(InGameInteractibleComponent interactible) {
            interactibles_.Remove(interactible);
            // The target is only cleared here; Update picks the next nearest one on the following
            // frame if any are left.
            if (active_interactable_ == interactible) {
                SetActiveInteractible(null);
            }
        }

        private void SetActiveInteractible(InGameInteractibleComponent interactable) {
            // Nothing happens when the same target is chosen again, so the per-frame call in
            // Update does not rebuild the icon each frame.
            if (active_interactable_ != interactable) {
                if (active_interactable_ != null) {
                    WorldSpaceCanvas.sSingleton.RemoveItem(active_interactable_);                    
                }
                if (interactable != null) {
                    // A new icon is taken from the pool handle and set up with the target's text
                    // and soul flag; the canvas entry is keyed by the interactible.
                    icon_ =
                        UIStaticDataContainer.sSingleton.pIconUIPrefabHandle.AcquireInstance().
                        GetComponent<WorldSpaceIconUIComponent>();
                    icon_.InitializeUI(interactable.pText, interactable.needs_soul);
                    WorldSpaceCanvas.sSingleton.AddItem(interactable, icon_.transform);
                }
            }
            active_interactable_ = interactable;
        }

        private void Awake() {
            interactibles_ = new List<InGameInteractibleComponent>();
            pReadonlyInteractables = new ReadOnlyCollection<InGameInteractibleComponent>(interactibles_);
            player_ = GetComponent<PlayerBase>();
        }

        private void Update() {
            if (interactibles_.Count > 0) {
                var closest = interactibles_[0];
                // Keeps the nearest one by 2D distance, and the first one wins a tie. At distances
                // 3 and 1.5 the second is chosen; at 2 and 2 the first one stays.
                for (int i = 0; i < interactibles_.Count; ++i) {
                    if (Vector2.Distance(closest.transform.position, transform.position) >
                        Vector2.Distance(interactibles_[i].transform.position, transform.position)) {
                        closest = interactibles_[i];
                    }
                }
                SetActiveInteractible(closest);
            }
        }

        public void TryToInteract(MonoBehaviour interaction_owner) {
            if (active_interactable_ != null) {
                if (active_interactable_.needs_soul) {
                    // At least one soul item in the inventory is required; the check only asks for
                    // the count and does not take an item here.
                    if (InventoryComponent.sSingleton.GetItemCount(
                        LootStaticDataContainer.sSingleton.GetSoulInventoryAsset()) > 0) {
                        // The interaction is sent as a CutSceneInteraction event through the
                        // player's state machine, with the manager, the target and the owner as
                        // arguments, instead of calling Interact directly.
                        player_.pHFSM.PushEvent((int)PlayerBase.Behaviours.CutSceneInteraction, this, active_interactable_, interaction_owner);
                        if (OnSoulReuiredInteractionSuccess != null) {
                            OnSoulReuiredInteractionSuccess();
                        }
                    } else {
                        // Shows "Needs Soul" for 2f, tells the loot HUD, then raises the failure
                        // event.
                        ScreenTextHUDComponent.sSingleton.ShowText(string.Empty, "Needs Soul", 2f);
                        LootsHUDComponent.sSingleton.NotEnoughSouls();
                        if (OnSoulReuiredInteractionFailed != null) {
                            OnSoulReuiredInteractionFailed();
                        }
                    }
                    // Soul-gated targets never reach the direct Interact call below, whether the
                    // check passed or failed.
                    return;
                }
                active_interactable_.Interact(interaction_owner);
            }
        }
    }

}
