/*
 * Makes an object usable by the player through a required trigger collider. When a PlayerBase
 * enters, the component registers with that player's InGameInteractionManager. When the player
 * leaves, it unregisters. It keeps a list of the managers it joined, so disabling it unregisters
 * from all of them. It also works as an IWorldSpaceUIController, which gives the world-space
 * prompt its anchor position and active state. Interact fires on_interact_ and can switch the
 * component off after one use.
 */
namespace Priterix.Utilities {
    using System.Collections.Generic;
    using UnityEngine;
    using Valrarel.Events;
    using Priterix;
    using Priterix.UI;
    using Priterix.Player;

    [RequireComponent(typeof(Collider2D))]
    public class InGameInteractibleComponent : MonoBehaviour, IWorldSpaceUIController {

        /// <summary>
        /// Local offset from the transform to where the prompt is drawn; the gizmo below shows this
        /// point in the editor.
        /// </summary>
        [SerializeField] private Vector2 interaction_ui_offset_;
        [ValrarelEvent(typeof(InGameInteractibleComponent), "sender", typeof(MonoBehaviour), "interaction_owner")]
        [SerializeField] private ValrarelEvent on_interact_;
        [SerializeField] private bool disable_after_interaction_;
        /// <summary>
        /// Shown text starts as empty in Awake unless SetText has already set it.
        /// </summary>
        private bool important_ = true;
        private Collider2D collider_;
        [SerializeField] public bool needs_soul;

        public bool pImportant { set { important_ = value; } get { return important_; } }

        public string pText { get; private set; }
        
        private List<InGameInteractionManager> connected_interaction_managers_;

        private void Awake() {
            if (pText == null) {
                pText = string.Empty;
            }
            connected_interaction_managers_ = new List<InGameInteractionManager>();
            collider_ = GetComponent<Collider2D>();
        }

        private void OnDrawGizmos() {
            // The marker is skipped at zero offset because it would sit right on the pivot. The
            // gizmo color is put back afterwards so other gizmos are not tinted red.
            if (interaction_ui_offset_ != Vector2.zero) {
                var previous_color = Gizmos.color;
                Gizmos.color = Color.red;
                Gizmos.DrawCube(GetWorldSpacePosition(), Vector3.one * 0.15f);
                Gizmos.color = previous_color;
            }
        }

        private void OnDisable() {
            // Always removes the first entry, because RemoveConnectedManager shrinks the list;
            // this avoids changing the list while it is being walked.
            while(connected_interaction_managers_.Count > 0) {
               RemoveConnectedManager(connected_interaction_managers_[0]);
            }
        }
   
        private void OnTriggerEnter2D(Collider2D collider_2d) {
            // Unity still delivers trigger messages to a disabled component, so without this check
            // a disabled interactible would register again.
            if (isActiveAndEnabled) {
                var player = collider_2d.GetComponent<PlayerBase>();
                if (player != null) {
                    AddConnectedManager(player.pInteractionManager);
                }
            }
        }

        private void OnTriggerExit2D(Collider2D collider_2d) {
            if (isActiveAndEnabled) {
                var player = collider_2d.GetComponent<PlayerBase>();
                if (player != null) {
                    RemoveConnectedManager(player.pInteractionManager);
                }
            }
        }

        public void Interact(MonoBehaviour interaction_owner) {
            // Passes the component as the sender and as the first argument, followed by whoever
            // started the interaction.
            on_interact_.InvokeEvent(this, this, interaction_owner);
            // Setting enabled to false fires OnDisable, which also takes the prompt away from
            // every connected manager.
            if (disable_after_interaction_) {
                enabled = false;
            }
        }

        public void SetInteractionOffset(Vector2 offset) {
            interaction_ui_offset_ = offset;
        }

        public void SetText(string text) {
            pText = text;
        }

        /// <summary>
        /// The manager is told first and then stored here. Two entries without an exit in between
        /// store it twice, and each exit removes only one.
        /// </summary>
        private void AddConnectedManager(InGameInteractionManager interaction_manager) {
            interaction_manager.AddInteractible(this);
            connected_interaction_managers_.Add(interaction_manager);
        }

        private void RemoveConnectedManager(InGameInteractionManager interaction_manager) {
            interaction_manager.RemoveInteractible(this);
            connected_interaction_managers_.Remove(interaction_manager);
        }

        public Vector3 GetWorldSpacePosition() {
            return transform.position + (Vector3)interaction_ui_offset_;
        }

        public bool IsActive() {
            return isActiveAndEnabled;
        }

        /// <summary>
        /// Tells the world-space UI to destroy this prompt, not just hide it, once IsActive returns
        /// false.
        /// </summary>
        public bool DestroyUIWhenNotActive() {
            return true;
        }
    }

}
