/*
 * Holds a ThrowEffect, a target and a height so that InitializeThrowEffect can start the effect in
 * its editor form, with no raycast, animator or end callback.
 */
using UnityEngine;

namespace Priterix.VFX.Throw
{
    public class ThrowEffectInitializer : MonoBehaviour
    {
        [SerializeField]
        private ThrowEffect throw_effect_;

        [SerializeField]
        private Transform target_;

        [SerializeField]
        private float height_multiplier_;

        public void InitializeThrowEffect()
        {
            throw_effect_.InitializeInEditor(target_, height_multiplier_);
        }
    }
}
