/*
 * Spreads parallax slowing factors over the listed sprites by sampling two curves at evenly spaced
 * points, running from 1 down to 0.
 */
namespace Priterix.Utilities {
    using System.Collections.Generic;
    using UnityEngine;

    public class ParallaxSetuper : MonoBehaviour {

        [SerializeField, HideInInspector] private List<ParallaxSprite> sprites_;
        [SerializeField] private AnimationCurve y_factor_curve_;
        [SerializeField] private AnimationCurve x_factor_curve_;

        public void Setup() {
            // With 5 sprites the step is 0.25, so the curves are read at 1, 0.75, 0.5, 0.25 and 0.
            // A single sprite divides by zero, but it still gets the value at 1 before the step is
            // applied.
            float distance = 1.0f / (sprites_.Count - 1);
            float value = 1.0f;
            for (int i = 0; i < sprites_.Count; ++i) {
                var x = x_factor_curve_.Evaluate(value);
                var y = y_factor_curve_.Evaluate(value);
                sprites_[i].pXSlowingFactor = x;
                sprites_[i].pYSlowingFactor = y;
                value -= distance;
            }
        }
    }
}
