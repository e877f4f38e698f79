/*
 * Serves as one asset that pushes rendering state into shared materials and global shader
 * properties. Light data is kept per priority (Important and NotImportant) in static arrays that
 * are sized once from each priority's maximum count and refilled on each SetLights call, then
 * uploaded as global vector arrays under names built from the priority's property prefix. Stencil
 * values come from the first registered masker listing a material. ClearAll and the Clear methods
 * return the listed material groups to neutral values.
 */
using UnityEngine;

using Priterix.Lighting;

using System.Collections.Generic;
using Valrarel.Utilities;

namespace Priterix.MaterialsAndShaders
{
    public class MaterialsManagerAsset : ScriptableObject
    {

        /// <summary>
        /// One slot per priority; GetPriorityIndex must return 0 or 1 for both Important and
        /// NotImportant.
        /// </summary>
        private const int kPriorityCount = 2;
        /// <summary>
        /// Global shader property names, indexed by priority slot and filled once by the static
        /// constructor.
        /// </summary>
        private static string[] sLightsDistanceResolutionPropertyName;
        private static string[] sLightsIntensityPropertyName;
        private static string[] sLightsPositionPropertyName;
        private static string[] sLightsAttenuationPropertyName;
        private static string[] sLightsColorPropertyName;

        static MaterialPropertyBlock property_block_;

        [SerializeField]
        Material camera_box_;
        [SerializeField]
        Material pixel_perfect_;

        [SerializeField]
        List<Material> materials_;
        [SerializeField]
        List<Material> stencil_only_materials_;
        [SerializeField]
        List<Material> sprite_general_strokes_;

        [SerializeField]
        List<Material> materials_with_tint_;

        [SerializeField]
        List<Material> vertical_cuts_;


        /// <summary>
        /// Reused upload buffers indexed [priority][light]; every SetLights call overwrites the
        /// same arrays, so the uploaded length always equals that priority's maximum count.
        /// </summary>
        private static Vector4[][] lights_distance_resolution_;
        private static Vector4[][] lights_intensity_;
        private static Vector4[][] lights_position_;
        private static Vector4[][] lights_attenuation_;
        private static Vector4[][] lights_color_;


        /// <summary>
        /// Runs once per type load, before any instance method, so SetLights can always index these
        /// arrays.
        /// </summary>
        static MaterialsManagerAsset()
        {
            InitializeAllShaderDataArrays();
            InitializeAllShaderPropertyNames();
        }

        private static void InitializeAllShaderPropertyNames()
        {
            sLightsDistanceResolutionPropertyName = new string[kPriorityCount];
            sLightsIntensityPropertyName = new string[kPriorityCount];
            sLightsPositionPropertyName = new string[kPriorityCount];
            sLightsAttenuationPropertyName = new string[kPriorityCount];
            sLightsColorPropertyName = new string[kPriorityCount];


            InitializeShaderPropertyNames(ValrarelLightPriorityModeEnum.Important);
            InitializeShaderPropertyNames(ValrarelLightPriorityModeEnum.NotImportant);
        }
        private static void InitializeShaderPropertyNames(ValrarelLightPriorityModeEnum priority)
        {
            int priority_index = priority.GetPriorityIndex();
            string priority_name = priority.GetPriorityPropertyName();

            // Each name is the priority's prefix plus a fixed suffix, so the shader must declare
            // one array per prefix and suffix pair.
            sLightsDistanceResolutionPropertyName[priority_index] = priority_name + "lights_distance_resolution_";
            sLightsIntensityPropertyName[priority_index] = priority_name + "lights_intensity_";
            sLightsPositionPropertyName[priority_index] = priority_name + "lights_position_";
            sLightsAttenuationPropertyName[priority_index] = priority_name + "lights_attenuation_";
            sLightsColorPropertyName[priority_index] = priority_name + "lights_color_";
        }
        private static void InitializeAllShaderDataArrays()
        {
            lights_distance_resolution_ = new Vector4[kPriorityCount][];
            lights_intensity_ = new Vector4[kPriorityCount][];
            lights_position_ = new Vector4[kPriorityCount][];
            lights_attenuation_ = new Vector4[kPriorityCount][];
            lights_color_ = new Vector4[kPriorityCount][];

            InitializeShaderDataArrays(ValrarelLightPriorityModeEnum.Important);
            InitializeShaderDataArrays(ValrarelLightPriorityModeEnum.NotImportant);
        }
        /// <summary>
        /// Every array for a priority gets the same length, which lets SetLights fill all five with
        /// one index.
        /// </summary>
        private static void InitializeShaderDataArrays(ValrarelLightPriorityModeEnum priority)
        {
            int priority_index = priority.GetPriorityIndex();

            int max_count = priority.GetPriorityMaxCount();

            lights_distance_resolution_[priority_index] = new Vector4[max_count];
            lights_intensity_[priority_index] = new Vector4[max_count];
            lights_position_[priority_index] = new Vector4[max_count];
            lights_attenuation_[priority_index] = new Vector4[max_count];
            lights_color_[priority_index] = new Vector4[max_count];
        }

        void OnEnable()
        {
            property_block_ = new MaterialPropertyBlock();
        }

        /// <summary>
        /// global_mode is always true here, so every material in materials_ gets the level mask
        /// texture and size.
        /// </summary>
        public void SetMaterialsData(Texture2D level_area_texture, Vector4 data_textures_size)
        {
            bool global_mode = true;
            if (global_mode)
            {
                for (int material_index = 0; material_index < materials_.Count; material_index++)
                {
                    Material material = materials_[material_index];
                    material.SetTexture("_LevelAreaMaskTexture", level_area_texture);
                    material.SetVector("_DataTexturesSize", data_textures_size);
                }
            }

        }
        /// <summary>
        /// Fills one priority's arrays and uploads them. Every slot up to the priority's maximum
        /// count is read, so lights must have at least that many entries. Extra entries are ignored
        /// after a log.
        /// </summary>
        public void SetLights(ValrarelLightPriorityModeEnum priority, ValrarelLight[] lights)
        {
            int priority_index = priority.GetPriorityIndex();

            int iteration_count = priority.GetPriorityMaxCount();

            // Logged at plain level, and the loop still caps at the maximum count.
            if (lights.Length > iteration_count)
            {
                Debug.Log("Max supported point light count exceeded! :" + lights.Length);
            }

            for (int light_index = 0; light_index < iteration_count; light_index++)
            {
                Vector3 distance_resolution;
                Vector3 intensity;
                Vector3 position;
                Vector3 attenuation;
                Color color;

                // A null entry marks an empty slot and is written as zeros rather than skipped, so
                // no stale data stays from an earlier call.
                ValrarelLight light = lights[light_index];
                if (light != null)
                {
                    distance_resolution = light.pDistanceResolution;
                    // Packs intensity into x and grid resolution into z and leaves y at 0. For
                    // example, intensity 2 and grid resolution 16 become (2, 0, 16, 0) once the
                    // Vector3 is widened to Vector4.
                    intensity = new Vector3(light.pIntensity, 0, light.pGridResolution);
                    position = light.transform.position;
                    attenuation = light.GetAttenuation();
                    color = light.pColor;
                }
                else
                {
                    // Empty slots get zero vectors and white color. With intensity zero, these
                    // slots still hold white.
                    distance_resolution = Vector4.zero;
                    intensity = Vector4.zero;
                    position = Vector3.zero;
                    attenuation = Vector3.zero;
                    color = Color.white;
                }


                // The Vector3 values widen to Vector4 with w set to 0, and Color maps r, g, b, a
                // onto x, y, z, w.
                lights_distance_resolution_[priority_index][light_index] = distance_resolution;
                lights_intensity_[priority_index][light_index] = intensity;
                lights_position_[priority_index][light_index] = position;
                lights_attenuation_[priority_index][light_index] = attenuation;
                lights_color_[priority_index][light_index] = color;
            }

            // Global uploads reach every shader that declares these names, not only the listed
            // materials.
            Shader.SetGlobalVectorArray(sLightsDistanceResolutionPropertyName[priority_index], lights_distance_resolution_[priority_index]);
            Shader.SetGlobalVectorArray(sLightsIntensityPropertyName[priority_index], lights_intensity_[priority_index]);
            Shader.SetGlobalVectorArray(sLightsPositionPropertyName[priority_index], lights_position_[priority_index]);
            Shader.SetGlobalVectorArray(sLightsAttenuationPropertyName[priority_index], lights_attenuation_[priority_index]);
            Shader.SetGlobalVectorArray(sLightsColorPropertyName[priority_index], lights_color_[priority_index]);

        }


        /// <summary>
        /// Covers materials_ and stencil_only_materials_; a material in both lists is simply set
        /// twice with the same result.
        /// </summary>
        public void UpdateMaterialsMaskState(List<MaterialMaskerComponent> material_maskers)
        {
            for (int material_index = 0; material_index < materials_.Count; material_index++)
            {
                Material material = materials_[material_index];
                UpdateMaterialMaskState(material, material_maskers);
            }
            for (int material_index = 0; material_index < stencil_only_materials_.Count; material_index++)
            {
                Material material = stencil_only_materials_[material_index];
                UpdateMaterialMaskState(material, material_maskers);
            }
        }
        /// <summary>
        /// The first masker in list order whose pMaterials contains the material decides its
        /// stencil values. With no match, mask and pass are both 0.
        /// </summary>
        private void UpdateMaterialMaskState(Material material, List<MaterialMaskerComponent> material_maskers)
        {
            int masker_index = material_maskers.FindIndex(
                (MaterialMaskerComponent masker) => 
                {
                    return masker.pMaterials.Contains(material);
                });
            int mask;
            int pass;
            if (masker_index >= 0)
            {
                material_maskers[masker_index].GetStencilValues(out mask, out pass);
            }
            else
            {
                mask = 0;
                pass = 0;
            }
            material.SetInt("stencil_read_mask_", mask);
            material.SetInt("stencil_pass_value_", pass);
        }

        /// <summary>
        /// Resets every listed group, then the vertical-cut, tint and stencil groups through the
        /// helper methods.
        /// </summary>
        public void ClearAll()
        {


            // Sets fixed values on the two single materials; pixel_perfect_ and camera_box_ must
            // be assigned.
            pixel_perfect_.SetFloat("camera_size_", 8);
            camera_box_.SetFloat("x_", 0);
            camera_box_.SetFloat("y_", 0);


            for (int material_index = 0; material_index < materials_.Count; material_index++)
            {
                Material material = materials_[material_index];

                material.SetTexture("_LevelAreaMaskTexture", null);
                material.SetVector("_DataTexturesSize", Vector4.zero);

                material.SetColor("blink_color_", Color.white);
                material.SetFloat("blink_factor_", 0);

                material.SetColor("_Color", Color.white);
            }

            for (int material_index = 0; material_index < sprite_general_strokes_.Count; material_index++)
            {
                Material material = sprite_general_strokes_[material_index];

                material.SetTexture("_LevelAreaMaskTexture", null);
                material.SetVector("_DataTexturesSize", Vector4.zero);

                material.SetColor("blink_color_", Color.white);
                material.SetFloat("blink_factor_", 0);

                material.SetColor("stroke_color_", Color.white);
                material.SetFloat("stroke_pixel_size_", 0);
            }


            // ClearStencil touches only stencil_only_materials_. Stencil values on materials_
            // change only through UpdateMaterialsMaskState.
            ClearVerticalHeights();
            ClearTints();

            ClearStencil();
        }
        /// <summary>
        /// Zeroes cut color and height and sets the tint to white on each material in
        /// vertical_cuts_.
        /// </summary>
        public void ClearVerticalHeights()
        {
            for (int material_index = 0; material_index < vertical_cuts_.Count; material_index++)
            {
                Material material = vertical_cuts_[material_index];
                material.SetFloat("_CutColor", 0f);
                material.SetColor("_Color", Color.white);
                material.SetFloat("_CutHeight", 0f);
            }
        }
        /// <summary>
        /// Sets _Color to white on the tinted group only.
        /// </summary>
        public void ClearTints()
        {
            for (int material_index = 0; material_index < materials_with_tint_.Count; material_index++)
            {
                Material material = materials_with_tint_[material_index];
                material.SetColor("_Color", Color.white);
            }
        }
        /// <summary>
        /// Writes the same zero mask and pass that UpdateMaterialMaskState uses when no masker
        /// matches.
        /// </summary>
        public void ClearStencil()
        {
            for (int material_index = 0; material_index < stencil_only_materials_.Count; material_index++)
            {
                Material material = stencil_only_materials_[material_index];
                material.SetInt("stencil_read_mask_", 0);
                material.SetInt("stencil_pass_value_", 0);
            }
        }

    }
}
