/*
 * Fades a sprite renderer's alpha along an animation curve while the mode is FADE_OUT. Each Update
 * in that mode adds the frame's time to an accumulated time, evaluates the curve at that time and
 * writes the result into the renderer's alpha. Once the alpha is at or below zero, the mode
 * switches to NONE and later updates leave the color alone. ChangeMode starts or stops the fade
 * from outside.
 */
using UnityEngine;

using Valrarel;

namespace Plugins.Valrarel.Alpha
{
    public class SpriteRendererFadeComponent : MonoBehaviour
    {
        [SerializeField]
        private SpriteRenderer sprite_renderer_;
        [SerializeField]
        private AnimationCurve fade_out_animation_curve_;
        [SerializeField]
        private AlphaChangeModeEnum alpha_change_mode_enum_;

        /// <summary>
        /// Time accumulated while fading, used as the curve's input. For example, 0.5 after half a
        /// second of FADE_OUT frames.
        /// </summary>
        private float elapsed_time_;

        private void Update()
        {
            switch (alpha_change_mode_enum_)
            {
                case AlphaChangeModeEnum.FADE_OUT:
                    {
                        // The check runs before the next step. The frame on which the curve yields
                        // 0 still writes that 0, and the following frame switches the mode to
                        // NONE.
                        if (sprite_renderer_.color.a <= 0.0f)
                        {
                            alpha_change_mode_enum_ = AlphaChangeModeEnum.NONE;
                        }
                        else
                        {
                            elapsed_time_ += Time.unscaledDeltaTime2;

                            // Color is a struct, so the color is copied, changed and assigned
                            // back. The alpha of the renderer's color property can't be set in
                            // place.
                            Color new_color = sprite_renderer_.color;
                            new_color.a = fade_out_animation_curve_.Evaluate(elapsed_time_);
                            sprite_renderer_.color = new_color;
                        }

                        break;
                    }

                default: break;

            }
        }

        public void ChangeMode(AlphaChangeModeEnum alpha_change_mode_enum)
        {
            alpha_change_mode_enum_ = alpha_change_mode_enum;
        }
    }
}
