/*
 * Settings asset for the stat inspector; the most recently enabled instance becomes sSingleton.
 * With none enabled, sInspectorAutoUpdate reports true, so auto-update is on by default.
 */
using UnityEngine;

namespace Valrarel
{
    namespace Data
    {
        public class StatGlobalSettingAsset : ScriptableObject
        {
            public static StatGlobalSettingAsset sSingleton { get; private set; }
            public static bool sInspectorAutoUpdate { get { return sSingleton == null || sSingleton.inspector_auto_update_; } }

            public bool pInspectorAutoUpate { get { return this.inspector_auto_update_; } }

            [SerializeField]
            private bool inspector_auto_update_;

            private void OnEnable()
            {
                sSingleton = this;
            }
        }
    }
}
