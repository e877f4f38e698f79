/*
 * Holds the layout sizes and colors for showing transitions in an editor view, plus a
 * ScriptableObject that bundles an editor GUISkin, a menu bar height, and the state, thread and
 * transition settings. The constructors only set starting values. When Unity loads an instance,
 * stored field values replace them, and the read-only properties return whatever ends up in the
 * fields. Nothing here draws; the values are only read through the properties.
 */
using System;
using UnityEngine;

namespace ZenraRen
{
    [Serializable]
    public class HFSMTransitionSkinSetting
    {
        [SerializeField]
        private float controls_width_;

        [SerializeField]
        private float foldout_height_;

        [SerializeField]
        private float button_height_;

        [SerializeField]
        private float combo_height_;

        [SerializeField]
        private float object_field_height_;

        [SerializeField]
        private float separator_height_;

        [SerializeField]
        private float margin_;

        [SerializeField]
        private float remove_button_size_;

        [SerializeField]
        private Color selected_state_enter_transition_line_color_;

        [SerializeField]
        private Color selected_state_enter_transition_panel_color_;

        [SerializeField]
        private Color selected_state_exit_transition_line_color_;

        [SerializeField]
        private Color selected_state_exit_transition_panel_color_;

        /// <summary>
        /// Every size is a plain float, and margin_ is the only fractional default, at 4.5.
        /// </summary>
        public HFSMTransitionSkinSetting()
        {
            controls_width_ = 150;
            foldout_height_ = 12;
            button_height_ = 23;
            combo_height_ = 18;
            object_field_height_ = 18;
            separator_height_ = 14;
            margin_ = 4.5f;
            remove_button_size_ = 10;
            // Colors are built from 0–255 channel values divided by 255.0f, because Color takes
            // components from 0 to 1: 105 / 255.0f is about 0.412. The divisor must stay
            // floating-point, since the integer division 105 / 255 gives 0. With only three
            // arguments, alpha stays at 1.
            selected_state_enter_transition_line_color_ = new Color(0, 105 / 255.0f, 193 / 255.0f);
            selected_state_enter_transition_panel_color_ = new Color(0, 124 / 255.0f, 227 / 255.0f);
            selected_state_exit_transition_line_color_ = new Color(182 / 255.0f, 64 / 255.0f, 0);
            selected_state_exit_transition_panel_color_ = new Color(1, 140 / 255.0f, 36 / 255.0f);
        }

        public float pControlsWidth { get { return controls_width_; } }
        public float pFoldoutHeight { get { return foldout_height_; } }
        public float pButtonHeight { get { return button_height_; } }
        public float pComboHeight { get { return combo_height_; } }
        public float pObjectFieldHeight { get { return object_field_height_; } }
        public float pSeparatorHeight { get { return separator_height_; } }
        public float pMargin { get { return margin_; } }
        public float pRemoveButtonSize { get { return remove_button_size_; } }
        public Color pSelectedStateEnterTransitionLineColor { get { return selected_state_enter_transition_line_color_; } }
        public Color pSelectedStateEnterTransitionPanelColor { get { return selected_state_enter_transition_panel_color_; } }
        public Color pSelectedStateExitTransitionLineColor { get { return selected_state_exit_transition_line_color_; } }
        public Color pSelectedStateExitTransitionPanelColor { get { return selected_state_exit_transition_panel_color_; } }
    }

    public class HFSMSkinSetting : ScriptableObject
    {
        [SerializeField]
        private GUISkin editor_skin_;

        [SerializeField]
        private float window_menu_bar_height_;

        [SerializeField]
        private HFSMStateSkinSetting state_;

        [SerializeField]
        private HFSMThreadSkinSetting thread_;

        [SerializeField]
        private HFSMTransitionSkinSetting transition_;

        /// <summary>
        /// Only the menu bar height gets a default here. The skin and the three nested settings
        /// hold whatever serialization gives them.
        /// </summary>
        public HFSMSkinSetting()
        {
            window_menu_bar_height_ = 34;
        }

        public GUISkin pEditorSkin { get { return editor_skin_; } }
        public float pWindowMenuBarHeight { get { return window_menu_bar_height_; } }
        public HFSMStateSkinSetting pState { get { return state_; } }
        public HFSMThreadSkinSetting pThread { get { return thread_; } }
        public HFSMTransitionSkinSetting pTransition { get { return transition_; } }
    }
}
