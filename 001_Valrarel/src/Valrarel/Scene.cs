/*
 * Serializable pair of a scene asset GUID and a scene name. Both start as empty strings rather
 * than null and have plain get/set properties with no checks.
 */
namespace Valrarel
{
    using UnityEngine;

    [System.Serializable]
    public class Scene
    {
        public string pAssetGUID
        {
            get
            {
                return this.asset_guid_;
            }
            set
            {
                this.asset_guid_ = value;
            }
        }

        public string pSceneName
        {
            get
            {
                return this.scene_name_;
            }
            set
            {
                this.scene_name_ = value;
            }
        }

        public Scene()
        {
            this.asset_guid_ = string.Empty;
            this.scene_name_ = string.Empty;
        }

        [SerializeField]
        private string asset_guid_;

        [SerializeField]
        private string scene_name_;
    }
}
