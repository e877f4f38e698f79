/*
 * Light component, active in edit mode too, that registers with LightingManagerComponent while
 * enabled. It holds priority, attenuation, intensity and color settings. GetAttenuation turns the
 * attenuation mode into a three-component vector whose first component is always 1. Compare
 * defines the order used to fill the shader light slots: ambient lights first, then by squared
 * distance. For the two range modes, a wire sphere of the range is drawn as a gizmo.
 */
using UnityEngine;

namespace Priterix.Lighting
{
    [ExecuteInEditMode]
	public class ValrarelLight : MonoBehaviour
	{
        #region Public  -  
        /// <summary>
        /// These act as defaults for new components; serialized values replace them when a saved
        /// component loads.
        /// </summary>
        public ValrarelLight()
        {
            intensity_ = 1.0f;
            distance_resolution_ = new Vector3(0.01f, 0.01f, 0.0f);
            grid_resolution_ = 0.01f;
            color_ = Color.white;
        }

        public ValrarelLightPriorityModeEnum pPriority
        {
            get { return priority_; }
            set { priority_ = value; }
        }

        public ValrarelLightAttenuationModeEnum pAttenuationMode
        {
            get { return attenuation_mode_; }
            set { attenuation_mode_ = value; }
        }

        public float pRange
        {
            get { return range_; }
            set { range_ = value; }
        }

        public float pAttenuationFactor1
        {
            get { return attenuation_factor_1_; }
            set { attenuation_factor_1_ = value; }
        }

        public float pAttenuationFactor2
        {
            get { return attenuation_factor_2_; }
            set { attenuation_factor_2_ = value; }
        }

        public float pIntensity
        {
            get { return intensity_; }
            set { intensity_ = value; }
        }

        public Vector3 pDistanceResolution
        {
            get { return distance_resolution_; }
        }

        public float pGridResolution
        {
            get { return grid_resolution_; }
        }

        public Color pColor
        {
            get { return color_; }
            set { color_ = value; }
        }

        /// <summary>
        /// QuadraticRange with range 4 gives (1, 0, -0.0625), and LinearRange with range 4 gives
        /// (1, -0.25, 0). A range of 0 yields negative infinity through float division, not an
        /// exception.
        /// </summary>
        public Vector3 GetAttenuation()
        {
            switch (attenuation_mode_)
            {
                case ValrarelLightAttenuationModeEnum.Ambient:
                    {
                        return new Vector3(1.0f, 0.0f, 0.0f);
                    }

                case ValrarelLightAttenuationModeEnum.Custom:
                    {
                        return new Vector3(1.0f, attenuation_factor_1_, attenuation_factor_2_);
                    }

                case ValrarelLightAttenuationModeEnum.QuadraticRange:
                    {
                        return new Vector3(1.0f, 0.0f, -1.0f / (range_ * range_));
                    }

                case ValrarelLightAttenuationModeEnum.LinearRange:
                    {
                        return new Vector3(1.0f, -1.0f / range_, 0.0f);
                    }
            }

            // Reached only for a mode without a case above.
            throw new System.ArgumentOutOfRangeException("attenuation_mode_");
        }

        /// <summary>
        /// Negative means light1 comes first. Two ambient lights tie with 0, and an ambient light
        /// precedes any other light. Otherwise the sign of the squared-distance difference decides,
        /// which avoids square roots without changing the order. Mathf.Sign returns 1 for 0, so
        /// equal distances give 1 and LightingManagerComponent's selection then takes the later
        /// light.
        /// </summary>
        public static int Compare(ValrarelLight light1, ValrarelLight light2, Vector3 camera_position)
        {
            if (light1.pAttenuationMode == ValrarelLightAttenuationModeEnum.Ambient && light2.pAttenuationMode == ValrarelLightAttenuationModeEnum.Ambient)
            {
                return 0;
            }

            if (light1.pAttenuationMode == ValrarelLightAttenuationModeEnum.Ambient)
            {
                return -1;
            }

            if (light2.pAttenuationMode == ValrarelLightAttenuationModeEnum.Ambient)
            {
                return 1;
            }

            float dist_sq_1 = (light1.transform.position - camera_position).sqrMagnitude;
            float dist_sq_2 = (light2.transform.position - camera_position).sqrMagnitude;
            return (int)Mathf.Sign(dist_sq_1 - dist_sq_2);
        }
        #endregion


        #region Unity  -  
        /// <summary>
        /// Pairs with OnDisable, so a light is listed with the manager exactly while enabled.
        /// </summary>
        private void OnEnable()
        {
            LightingManagerComponent.RegisterLight(this);
        }

        private void OnDisable()
        {
            LightingManagerComponent.UnregisterLight(this);
        }

        /// <summary>
        /// Only the range-based modes have a meaningful radius to draw.
        /// </summary>
        private void OnDrawGizmos()
        {
            if(attenuation_mode_ == ValrarelLightAttenuationModeEnum.QuadraticRange || attenuation_mode_ == ValrarelLightAttenuationModeEnum.LinearRange)
            {
                Gizmos.color = Color.white;
                Gizmos.DrawWireSphere(transform.position, range_);
            }
        }
        #endregion


        #region Private  -  
        [SerializeField]
        private ValrarelLightPriorityModeEnum priority_;

        /// <summary>
        /// Serialized but hidden from the default inspector.
        /// </summary>
        [HideInInspector]
        [SerializeField]
        private ValrarelLightAttenuationModeEnum attenuation_mode_;

        [HideInInspector]
        [SerializeField]
        private float range_;
        [HideInInspector]
        [SerializeField]
        private float attenuation_factor_1_;
        [HideInInspector]
        [SerializeField]
        private float attenuation_factor_2_;


        [SerializeField]
        private float intensity_;

        [SerializeField]
        private Vector3 distance_resolution_;
        [SerializeField]
        private float grid_resolution_;

        [SerializeField]
        private Color color_;
        #endregion
    }
}
