/*
 * Pooled spawn effect: InitializeEffect places it and plays the show animation, Spawn runs the
 * stored callback, and AnimationEnd returns the object to the ObjectPool.
 */
namespace Priterix.Utilities {
    using UnityEngine;
    using Valrarel.Pool;

    public class SpawnEffectComponent : MonoBehaviour {
        [SerializeField] private Animator animator_;
        [SerializeField] private string show_state_name_;
        [SerializeField] private string hide_state_name_;
        [SerializeField] private Vector3 position_offset_;
        private System.Action spawn_action_;

        public void OnAcquired_EventHandler(object sender, object parameter) {
        }
        
        /// <summary>
        /// Plays the hide state when the object is handed back to the pool.
        /// </summary>
        public void OnReleasing_EventHandler(object sender, object parameter) {
            animator_.Play(hide_state_name_);
        }

        private void Spawn() {
            if (spawn_action_ != null) {
                spawn_action_();
            }
        }

        private void AnimationEnd() {
            ObjectPool.sSingleton.ReleaseInstance(gameObject);
        }

        /// <summary>
        /// The offset is added to the given position, and the callback is stored to run later when
        /// Spawn is called.
        /// </summary>
        public void InitializeEffect(Vector3 spawn_position, System.Action spawn_action) {
            transform.position = spawn_position + position_offset_;
            animator_.Play(show_state_name_);
            spawn_action_ = spawn_action;
        }
    }
}
