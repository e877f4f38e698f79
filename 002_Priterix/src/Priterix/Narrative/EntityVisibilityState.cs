/*
 * Holds a serializable set of three visibility flags that EntityComponent.SetVisibility applies to
 * its sprite, shadow and light.
 */
using UnityEngine;

namespace Priterix.Narrative
{
    [System.Serializable]
    public class EntityVisibilityState 
    {
        [SerializeField]
        bool visibility_;
        [SerializeField]
        bool light_visibility_;
        /// <summary>
        /// The shadow defaults to visible, and the main sprite and light default to hidden.
        /// </summary>
        [SerializeField]
        bool shadow_visibility_ = true;


        public bool pVisibility
        {
            get {return visibility_;}
        }
        public bool pShadowVisibility
        {
            get { return shadow_visibility_; }
        }
        public bool pLightVisibility
        {
            get { return light_visibility_; }
        }
    }
}
