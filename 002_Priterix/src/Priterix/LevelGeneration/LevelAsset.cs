/*
 * Prefab handle for a level that finds the LevelDesigner on its light prefab on first request and
 * caches it, clearing the cache on enable and disable so the component is fetched again
 * afterwards.
 */
using UnityEngine;
using Valrarel.Handle;

namespace Priterix.LevelGeneration
{
	public class LevelAsset : PrefabHandle
	{
		private LevelDesigner level_designer_;
		
		public LevelDesigner GetLevelDesigner()
		{
			if (level_designer_ == null)
			{
				level_designer_ = GetLightPrefab().GetComponent<LevelDesigner>();
			}
			
			return level_designer_;
		}
		
		private void OnEnable()
		{
			level_designer_ = null;	
		}

        private void OnDisable()
        {
            level_designer_ = null;
        }

        public FloorDataAsset GetFloorData()
        {
            return GetLevelDesigner().pLevelDesignParameters.pFloorData;
        }
	}
}
