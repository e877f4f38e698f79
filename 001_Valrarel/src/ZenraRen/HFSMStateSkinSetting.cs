/*
 * Serializable layout sizes and colors for drawing states in an editor view, each exposed through
 * a read-only property. The constructor fills in defaults, and stored values replace them when
 * Unity deserializes an instance, so changing a default only affects settings that have nothing
 * stored.
 */
using System;
using UnityEngine;

namespace ZenraRen
{
    [Serializable]
    public class HFSMStateSkinSetting
    {
        [SerializeField]
        private float margin_size_;

        [SerializeField]
        private float id_box_width_;

        [SerializeField]
        private float enter_exit_drop_area_size_;

        [SerializeField]
        private float top_control_box_height_;

        [SerializeField]
        private float parallel_min_width_;

        [SerializeField]
        private float parallel_min_height_;

        [SerializeField]
        private Color enter_exit_area_color_;

        [SerializeField]
        private Color normal_state_color_;

        [SerializeField]
        private Color initial_state_color_;

        [SerializeField]
        private Color selected_state_color_;

        [SerializeField]
        private float toolbar_button_width_;

        [SerializeField]
        private float toolbar_button_height_;

        [SerializeField]
        private float toolbar_toggle_width_;

        [SerializeField]
        private float toolbar_toggle_height_;

        /// <summary>
        /// Toolbar toggles default to 20 by 20, slightly larger than the 18 by 15 toolbar buttons,
        /// and the parallel minimum size is 150 by 80.
        /// </summary>
        public HFSMStateSkinSetting()
        {
            margin_size_ = 5;
            id_box_width_ = 30;
            enter_exit_drop_area_size_ = 14;
            top_control_box_height_ = 60;
            parallel_min_width_ = 150;
            parallel_min_height_ = 80;
            // Each channel is a 0–255 value divided by 255.0f, so 150 / 255.0f is about 0.588. The
            // enter/exit and normal colors use equal channels, which makes them grays, and every
            // color keeps alpha at 1.
            enter_exit_area_color_ = new Color(56 / 255.0f, 56 / 255.0f, 56 / 255.0f);
            normal_state_color_ = new Color(150 / 255.0f, 150 / 255.0f, 150 / 255.0f);
            initial_state_color_ = new Color(117 / 255.0f, 193 / 255.0f, 246 / 255.0f);
            selected_state_color_ = new Color(0, 163 / 255.0f, 109 / 255.0f);
            toolbar_button_width_ = 18;
            toolbar_button_height_ = 15;
            toolbar_toggle_width_ = 20;
            toolbar_toggle_height_ = 20;
        }

        public float pMarginSize { get { return margin_size_; } }
        public float pIDBoxWidth { get { return id_box_width_; } }
        public float pEnterExitDropAreaSize { get { return enter_exit_drop_area_size_; } }
        public float pTopControlBoxHeight { get { return top_control_box_height_; } }
        public float pParallelMinWidth { get { return parallel_min_width_; } }
        public float pParallelMinHeight { get { return parallel_min_height_; } }
        public Color pEnterExitAreaColor { get { return enter_exit_area_color_; } }
        public Color pNormalStateColor { get { return normal_state_color_; } }
        public Color pInitialStateColor { get { return initial_state_color_; } }
        public Color pSelectedStateColor { get { return selected_state_color_; } }
        public float pToolbarButtonWidth { get { return toolbar_button_width_; } }
        public float pToolbarButtonHeight { get { return toolbar_button_height_; } }
        public float pToolbarToggleWidth { get { return toolbar_toggle_width_; } }
        public float pToolbarToggleHeight { get { return toolbar_toggle_height_; } }
    }
}
