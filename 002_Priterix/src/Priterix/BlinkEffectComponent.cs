/*
 * Pooled blink effect. Blink records a material target, restarts the animator state from its
 * beginning and activates the object. While the object is active, LateUpdate pushes the blink
 * color and factor to that target every frame. BlinkAnimationEnded releases the object back to the
 * pool, and disabling the object switches the blink off on the target.
 */
using UnityEngine;

namespace Priterix
{
    [ExecuteInEditMode]
    public class BlinkEffectComponent : MonoBehaviour
    {
        [SerializeField]
        private Animator animator_;

        [SerializeField]
        private string blink_effect_state_name_;

        [SerializeField]
        private Color blink_color_;

        [SerializeField]
        private float blink_factor_;

        [SerializeField]
        private MaterialPropertyBlockSetterComponent material_medium_;

        void LateUpdate()
        {
            if (material_medium_ != null)
            {
                material_medium_.EnableBlink(blink_color_, blink_factor_);
            }
        }

        public void Blink(MaterialPropertyBlockSetterComponent material_medium)
        {
            material_medium_ = material_medium;

            // Layer 0 at normalized time 0 restarts the state, even if it is already playing.
            animator_.Play(blink_effect_state_name_, 0, 0.0f);
            gameObject.SetActive(true);
        }

        public void BlinkAnimationEnded()
        {
            Valrarel.Pool.ObjectPool.sSingleton.ReleaseInstance(gameObject, false);
        }
        
        private void OnDisable()
        {
            StopBlinking();
        }

        private void StopBlinking()
        {
            if (material_medium_ != null)
            {
                material_medium_.DisableBlink();
            }
        }
    }
}
