/*
 * Serializable sizes and colors for a thread's toolbar, drop area and body in an editor view. The
 * constructor sets defaults that stored values override, and each field has a read-only property.
 */
using System;
using UnityEngine;

namespace ZenraRen
{
    [Serializable]
    public class HFSMThreadSkinSetting
    {
        [SerializeField]
        private float toolbar_height_;

        [SerializeField]
        private float drop_area_width_;

        [SerializeField]
        private float drop_area_height_;

        [SerializeField]
        private Color toolbar_color_;

        [SerializeField]
        private Color thread_body_color_;

        [SerializeField]
        private float toolbar_button_width_;

        [SerializeField]
        private float toolbar_button_height_;

        /// <summary>
        /// Toolbar buttons default to 18 by 15, the same as the state toolbar buttons. The two
        /// grays use channels of 200 and 220 out of 255, about 0.784 and 0.863.
        /// </summary>
        public HFSMThreadSkinSetting()
        {
            toolbar_height_ = 20;
            drop_area_width_ = 40;
            drop_area_height_ = 20;
            toolbar_color_ = new Color(200 / 255.0f, 200 / 255.0f, 200 / 255.0f);
            thread_body_color_ = new Color(220 / 255.0f, 220 / 255.0f, 220 / 255.0f);
            toolbar_button_width_ = 18;
            toolbar_button_height_ = 15;
        }

        // properties
        public float pToolbarHeight { get { return toolbar_height_; } }
        public float pDropAreaWidth { get { return drop_area_width_; } }
        public float pDropAreaHeight { get { return drop_area_height_; } }
        public Color pToolbarColor { get { return toolbar_color_; } }
        public Color pThreadBodyColor { get { return thread_body_color_; } }
        public float pToolbarButtonWidth { get { return toolbar_button_width_; } }
        public float pToolbarButtonHeight { get { return toolbar_button_height_; } }
    }
}
