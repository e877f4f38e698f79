/*
 * Publishes one serialized tile container prefab handle through a static reference assigned in
 * Awake; it stays null until an instance wakes, and the last instance to wake wins.
 */
using UnityEngine;

using Valrarel.Handle;

namespace Priterix.LevelGeneration
{
	public class ArchitectStaticDataContainer : MonoBehaviour
	{
        [SerializeField]
        private PrefabHandle tile_container_prefab_handle_asset_;

        public static ArchitectStaticDataContainer sSingleton { get; private set; }

        public PrefabHandle pTileContainerPrefabHandleAsset
        {
            get { return tile_container_prefab_handle_asset_; }
        }
	
		private void Awake()
		{
            sSingleton = this;	
        }
	}
}
