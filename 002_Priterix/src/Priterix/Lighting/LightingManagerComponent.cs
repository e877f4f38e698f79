/*
 * Keeps static, process-wide lists of registered lights split by priority, fed by each
 * ValrarelLight enabling and disabling itself. UpdateLightsOnMaterials first moves lights whose
 * priority changed into the right list. For each priority it then fills a fixed-size static array
 * with up to the maximum count of lights, ordered by ValrarelLight.Compare from this component's
 * position, and hands both arrays to the materials manager. When the component is disabled the
 * arrays are filled with nulls and still pushed.
 */
using System.Collections.Generic;
using UnityEngine;

using Priterix.MaterialsAndShaders;

namespace Priterix.Lighting
{
    [ExecuteInEditMode]
	public class LightingManagerComponent : MonoBehaviour
	{
        #region Private  -  
        /// <summary>
        /// When false, every shader slot is set to null on update, and lists are not rebalanced by
        /// priority.
        /// </summary>
        [SerializeField] private bool is_enabled_;
        #endregion


        #region Package  -  
        /// <summary>
        /// These counts size the static shader arrays and cap how many lights of each priority
        /// reach the materials.
        /// </summary>
        public const int kImportantLightMaxCount = 5;
        public const int kNotImportantLightMaxCount = 10;
        #endregion


        #region Public  -  
        public LightingManagerComponent()
        {
            
        }

        public bool pIsEnabled
        {
            get { return is_enabled_; }
            set { is_enabled_ = value; }
        }

        /// <summary>
        /// Rejects a light already present in either list with an error. The list is chosen by the
        /// priority at registration time, and CheckPriorities later corrects priority changes.
        /// </summary>
        public static void RegisterLight(ValrarelLight light)
        {
            if(important_lights_.Contains(light) || not_important_lights_.Contains(light))
            {
                Debug.LogError("Light already exists", light);
                return;
            }

            if (light.pPriority == ValrarelLightPriorityModeEnum.Important)
            {
                important_lights_.Add(light);
            }
            else
            {
                not_important_lights_.Add(light);
            }
        }

        /// <summary>
        /// Removes the light from both lists and logs an error only when it was in neither.
        /// </summary>
        public static void UnregisterLight(ValrarelLight light)
        {
            bool is_registered = false;
            if (important_lights_.Contains(light))
            {
                important_lights_.Remove(light);
                is_registered = true;
            }

            if(not_important_lights_.Contains(light))
            {
                not_important_lights_.Remove(light);
                is_registered = true;
            }

            if(!is_registered)
            {
                Debug.LogError("Light isn't registered", light);
                return;
            }
        }

        public void UpdateLightsOnMaterials()
        {
            if(is_enabled_)
            {
                CheckPriorities(important_lights_, not_important_lights_, ValrarelLightPriorityModeEnum.NotImportant);
                CheckPriorities(not_important_lights_, important_lights_, ValrarelLightPriorityModeEnum.Important);
            }

            Vector3 pos = transform.position;
            // transform.position passes through SetLightsArray's Vector2 parameter, so its z is
            // dropped and Compare sees z = 0.
            SetLightsArray(is_enabled_, pos, important_lights_, important_lights_shader_array_, kImportantLightMaxCount);
            SetLightsArray(is_enabled_, pos, not_important_lights_, not_important_lights_shader_array_, kNotImportantLightMaxCount);
            materials_.SetLights(ValrarelLightPriorityModeEnum.Important, important_lights_shader_array_);
            materials_.SetLights(ValrarelLightPriorityModeEnum.NotImportant, not_important_lights_shader_array_);
        }
        #endregion


        #region Private  -  
        [SerializeField] private MaterialsManagerAsset materials_;


        /// <summary>
        /// Static, so every LightingManagerComponent instance shares the same registered lights and
        /// shader arrays.
        /// </summary>
        private static List<ValrarelLight> important_lights_;
        private static List<ValrarelLight> not_important_lights_;

        private static ValrarelLight[] important_lights_shader_array_;
        private static ValrarelLight[] not_important_lights_shader_array_;

        static LightingManagerComponent()
        {
            important_lights_ = new List<ValrarelLight>();
            not_important_lights_ = new List<ValrarelLight>();
            important_lights_shader_array_ = new ValrarelLight[kImportantLightMaxCount];
            not_important_lights_shader_array_ = new ValrarelLight[kNotImportantLightMaxCount];
        }

        /// <summary>
        /// Selection by repeated minimum: for each slot it scans all lights, skips those already
        /// placed in earlier slots, and keeps the one Compare ranks first. find_duplicated stays
        /// true only for lights not yet placed. For example, ambient A, B at distance 2 and C at
        /// distance 1 give [A, C, B, null, null] for five slots. Slots beyond the light count
        /// become null.
        /// </summary>
        private static void SetLightsArray(bool is_enabled, Vector2 position, List<ValrarelLight> lights, ValrarelLight[] lights_shader_array, int max_count)
        {
            for(int index = 0; index < max_count; index++)
            {
                ValrarelLight selected_light = null;
                if(is_enabled)
                {
                    for(int i = 0; i < lights.Count; i++)
                    {
                        ValrarelLight light = lights[i];

                        bool find_duplicated = true;
                        for(int j = 0; j < index; j++)
                        {
                            if(lights_shader_array[j] == light)
                            {
                                find_duplicated = false;
                                break;
                            }
                        }

                        if(find_duplicated)
                        {
                            // Compare returns 0 between two ambient lights, so the earlier one in
                            // the list stays selected.
                            if (selected_light == null || ValrarelLight.Compare(selected_light, light, position) > 0)
                            {
                                selected_light = light;
                            }
                        }
                    }
                }

                lights_shader_array[index] = selected_light;
            }
        }

        /// <summary>
        /// Moves every source light whose priority equals target_priority into target, so each list
        /// holds only its own priority after both calls.
        /// </summary>
        private static void CheckPriorities(List<ValrarelLight> source, List<ValrarelLight> target, ValrarelLightPriorityModeEnum target_priority)
        {
            for(int i = 0; i < source.Count; i++)
            {
                if(source[i].pPriority == target_priority)
                {
                    ValrarelLight light = source[i];
                    source.RemoveAt(i);
                    target.Add(light);
                    // Stepping back after RemoveAt keeps the element that shifted into index i
                    // from being skipped.
                    i--;
                }
            }
        }
        #endregion
    }
}
