/*
 * Animates the alpha of a stroke outline's colour through a material property block component,
 * either as a one-shot blink or as a looping glow. Blink sets the colour and restarts the blink
 * curve. While a blink runs, the glow is paused; when it ends, the stroke is cleared and disabled,
 * and any glow cycle restarts from its beginning. The glow reuses the colour of the last blink,
 * red by default.
 */
using UnityEngine;
using Valrarel.Utilities;

namespace Priterix
{
    public class StrokeEffectComponent : MonoBehaviour
    {
        [SerializeField]
        private TimeType time_type_;

        // Material Behaviour
        [SerializeField]
        private MaterialPropertyBlockSetterComponent material_medium_;

        // Blink Effect Settings
        private bool m_isInBlink;
        private float m_blinkStartTime;
        [SerializeField]
        private float m_blinkDuration;
        [SerializeField]
        private AnimationCurve m_blinkAnimationCurve;

        // Glow Effect Settings
        private bool m_isInGlow;
        private float m_glowStartTime;
        [SerializeField]
        private float m_glowDuration;
        [SerializeField]
        private AnimationCurve m_glowAnimationCurve;

        // Stroke effect related colors
        private Color m_color = Color.red;
        [SerializeField]
        private float default_stroke_size_ = 0.01f;

        private void Start()
        {
            this.material_medium_.pStrokeThickness = default_stroke_size_;
            // Alpha zero keeps the stroke invisible until an effect starts.
            this.m_color.a = 0;
            this.material_medium_.pStrokeColor = m_color;
        }

        public void Blink(Color stroke_color)
        {
            material_medium_.pStrokeColor = stroke_color;
            this.m_color = stroke_color;
            this.m_blinkStartTime = Time.GetTimeData(time_type_).pTime;
            m_isInBlink = true;
            this.material_medium_.EnableStroke();
        }

        public void EnableGlow()
        {
            // Repeated calls don't restart the cycle.
            if (m_isInGlow)
            {
                return;
            }
            this.m_glowStartTime = Time.GetTimeData(time_type_).pTime;
            m_isInGlow = true;
        }

        public void DisableGlow()
        {            
            this.m_color.a = 0;
            this.material_medium_.pStrokeColor = this.m_color;
            m_isInGlow = false;
        }

        private void Update()
        {
            if (m_isInBlink)
            {
                float elapsed_time = Time.GetTimeData(time_type_).pTime - m_blinkStartTime;

                if (elapsed_time >= m_blinkDuration)
                {
                    m_color.a = 0f;
                    material_medium_.pStrokeColor = m_color;
                    m_isInBlink = false;
                    material_medium_.DisableStroke();
                    if (m_isInGlow)
                    {
                        this.m_glowStartTime = Time.GetTimeData(time_type_).pTime;
                    }
                }
                else
                {
                    // Progress runs from 0 to 1 over the duration, so 0.1 s into a 0.4 s blink
                    // samples the curve at 0.25.
                    m_color.a = m_blinkAnimationCurve.Evaluate(elapsed_time / m_blinkDuration);
                    material_medium_.pStrokeColor = m_color;
                }
            } else if (m_isInGlow) {
                // Repeat wraps the elapsed time so the curve loops, so 5 s into a 2 s glow samples
                // at 0.5.
                float elapsed_time = Mathf.Repeat(Time.GetTimeData(time_type_).pTime - m_glowStartTime, m_glowDuration);

                m_color.a = m_glowAnimationCurve.Evaluate(elapsed_time / m_glowDuration);
                material_medium_.pStrokeColor = m_color;
            }
        }	
    }
}
