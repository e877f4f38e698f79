/*
 * Drives blink, outline stroke and color-grade shader values on a list of sprite renderers through
 * one MaterialPropertyBlock per renderer, leaving the shared materials unedited. Initialize builds
 * the blocks and must run first, at Awake, at Start or on request according to
 * initialization_mode_, because every other method indexes lists kept parallel to renderers_. The
 * Enable and Disable methods set flags and keep the component on only while some effect is active;
 * while on, OnWillRenderObject rewrites the values and pushes the blocks before each render.
 * Stroke also swaps each renderer's material and restores the saved one when turned off.
 */
using Valrarel;
using System.Collections.Generic;
using UnityEngine;

namespace Priterix
{
    public class MaterialPropertyBlockSetterComponent : MonoBehaviour
    {
        /// <summary>
        /// Shader property names written into the blocks; they affect rendering only if the shader
        /// in use declares them.
        /// </summary>
        const string kBlinkColorName = "blink_color_";
        const string kBlinkFactorName = "blink_factor_";
        const string kMainTextureName = "_MainTex";
        const string kStrokeColor = "stroke_color_";
        const string kStrokePixelSize = "stroke_pixel_size_";

        /// <summary>
        /// Decides whether Awake, Start or an outside call runs Initialize.
        /// </summary>
        [SerializeField]
        ActivationModeEnum initialization_mode_ = ActivationModeEnum.Manual;

        [SerializeField]
        Material stroke_material_;
        public Material pStrokeMaterial { get { return stroke_material_; } set { stroke_material_ = value; } }

        [SerializeField]
        public List<SpriteRenderer> renderers_;

        [SerializeField]
        Color blink_color_ = Color.white;

        [SerializeField]
        float blink_factor_;

        [SerializeField]
        Color stroke_color_ = Color.white;
        public Color pStrokeColor { get { return stroke_color_; } set { stroke_color_ = value; } }

        [SerializeField]
        float stroke_thickness_;
        public float pStrokeThickness { get { return stroke_thickness_; } set { stroke_thickness_ = value; } }

        [SerializeField]
        Sprite color_grade_lut_;
        public Sprite pColorGradeLUT { get { return color_grade_lut_; } }

        /// <summary>
        /// One entry per renderer, in renderer order, created by Initialize.
        /// </summary>
        List<Material> normal_materials_;
        List<MaterialPropertyBlock> property_blocks_;

        bool is_blink_enabled_;
        bool is_stroke_enabled_;
        bool is_color_grade_enabled_;

        /// <summary>
        /// Recreates both lists on every call, so materials saved by an active stroke are dropped.
        /// Each block starts with the blink color, a zero blink factor and the sprite's texture,
        /// and is applied at once; the null entries are placeholders that EnableStroke fills.
        /// </summary>
        public void Initialize()
        {
            property_blocks_ = new List<MaterialPropertyBlock>();
            normal_materials_ = new List<Material>();

            for (int i = 0; i < renderers_.Count; ++i)
            {
                SpriteRenderer renderer = renderers_[i];
                MaterialPropertyBlock blockProperty = new MaterialPropertyBlock();
                blockProperty.SetColor(kBlinkColorName, blink_color_);
                blockProperty.SetFloat(kBlinkFactorName, 0f);

                if (renderer.sprite != null)
                {
                    blockProperty.SetTexture(kMainTextureName, renderer.sprite.texture);
                }

                renderer.SetPropertyBlock(blockProperty);

                property_blocks_.Add(blockProperty);
                normal_materials_.Add(null);
            }

        }

        /// <summary>
        /// Matches the sender and parameter handler shape so Initialize can be hooked to an event.
        /// </summary>
        public void Initialize_EventHandler(object sender, object parameter)
        {
            Initialize();
        }

        void Awake()
        {
            if (initialization_mode_ == ActivationModeEnum.AtAwake)
            {
                Initialize();
            }
        }

        void Start()
        {
            if (initialization_mode_ == ActivationModeEnum.AtStart)
            {
                Initialize();
            }
        }

        /// <summary>
        /// The sprite texture is re-read each render because the sprite may have changed; only the
        /// last call pushes, so the blocks are sent once per render instead of four times.
        /// </summary>
        public void OnWillRenderObject()
        {
            UpdateBlinkData(false);
            UpdateStrokeData(false);
            UpdateColorGradeData(false);

            UpdateCommonData(true);
        }

        /// <summary>
        /// Keeps this component on only while at least one effect needs per-render updates.
        /// </summary>
        void UpdateEnabledState()
        {
            enabled = is_blink_enabled_ || is_stroke_enabled_ || is_color_grade_enabled_;
        }

        public void EnableBlink(Color blink_color, float blink_factor)
        {
            blink_color_ = blink_color;
            blink_factor_ = blink_factor;
            is_blink_enabled_ = true;

            UpdateEnabledState();
        }

        /// <summary>
        /// Writes the neutral blink values and pushes them immediately instead of waiting for a
        /// render callback.
        /// </summary>
        public void DisableBlink()
        {
            is_blink_enabled_ = false;
            UpdateEnabledState();

            UpdateBlinkData(true);
        }

        /// <summary>
        /// The original material is saved only when stroke was off, so repeated calls do not
        /// overwrite it with the stroke material.
        /// </summary>
        public void EnableStroke()
        {
            for (int i = 0; i < renderers_.Count; ++i)
            {
                if (!is_stroke_enabled_)
                {
                    normal_materials_[i] = renderers_[i].sharedMaterial;
                }
                renderers_[i].material = stroke_material_;
            }

            is_stroke_enabled_ = true;
            UpdateEnabledState();
        }

        /// <summary>
        /// Restores the saved materials and pushes a zero stroke thickness.
        /// </summary>
        public void DisableStroke()
        {
            for (int i = 0; i < renderers_.Count; ++i)
            {
                renderers_[i].material = normal_materials_[i];
            }

            is_stroke_enabled_ = false;
            UpdateEnabledState();

            UpdateStrokeData(true);
        }

        /// <summary>
        /// The LUT must be non-null, since UpdateColorGradeData reads its texture on each render.
        /// </summary>
        public void EnableColorGrade(Sprite lut)
        {
            is_color_grade_enabled_ = true;
            color_grade_lut_ = lut;

            UpdateEnabledState();
        }

        /// <summary>
        /// Clearing the blocks is how the LUT texture leaves them, because UpdateColorGradeData
        /// writes it only while enabled; OnWillRenderObject then rewrites the blink, stroke and
        /// sprite values and pushes the result.
        /// </summary>
        public void DisableColorGrade()
        {
            is_color_grade_enabled_ = false;
            UpdateEnabledState();

            for (int i = 0; i < renderers_.Count; ++i)
            {
                property_blocks_[i].Clear();
            }

            OnWillRenderObject();
        }

        /// <summary>
        /// When disabled, blink writes white with factor 0.
        /// </summary>
        void UpdateBlinkData(bool set_on_material)
        {
            for (int i = 0; i < renderers_.Count; ++i)
            {
                MaterialPropertyBlock blockProperty = property_blocks_[i];

                if (is_blink_enabled_)
                {
                    blockProperty.SetColor(kBlinkColorName, blink_color_);
                    blockProperty.SetFloat(kBlinkFactorName, blink_factor_);
                }
                else
                {
                    blockProperty.SetColor(kBlinkColorName, Color.white);
                    blockProperty.SetFloat(kBlinkFactorName, 0f);
                }
            }

            if (set_on_material)
            {
                SetMaterialPropertyBlock();
            }
        }

        void UpdateStrokeData(bool set_on_material)
        {
            for (int i = 0; i < renderers_.Count; ++i)
            {
                MaterialPropertyBlock block_property = property_blocks_[i];

                if (is_stroke_enabled_)
                {
                    block_property.SetColor(kStrokeColor, stroke_color_);
                    block_property.SetFloat(kStrokePixelSize, stroke_thickness_);
                }
                else
                {
                    block_property.SetColor(kStrokeColor, Color.white);
                    block_property.SetFloat(kStrokePixelSize, 0f);
                }
            }

            if (set_on_material)
            {
                SetMaterialPropertyBlock();
            }
        }

        /// <summary>
        /// Unlike blink and stroke, nothing is written here while disabled.
        /// </summary>
        void UpdateColorGradeData(bool set_on_material)
        {
            if (is_color_grade_enabled_)
            {
                for (int i = 0; i < renderers_.Count; ++i)
                {
                    MaterialPropertyBlock blockProperty = property_blocks_[i];

                    blockProperty.SetTexture("lut_texture_", color_grade_lut_.texture);
                }
            }

            if (set_on_material)
            {
                SetMaterialPropertyBlock();
            }
        }

        void UpdateCommonData(bool set_on_material)
        {
            for (int i = 0; i < renderers_.Count; ++i)
            {
                if (renderers_[i].sprite != null)
                {
                    property_blocks_[i].SetTexture(kMainTextureName, renderers_[i].sprite.texture);
                }
            }

            if (set_on_material)
            {
                SetMaterialPropertyBlock();
            }
        }

        /// <summary>
        /// Shared final step that applies each block to its renderer.
        /// </summary>
        void SetMaterialPropertyBlock()
        {
            for (int i = 0; i < renderers_.Count; ++i)
            {
                renderers_[i].SetPropertyBlock(property_blocks_[i]);
            }
        }
    }
}
