/*
 * Prefab handle that lazily finds and caches the Chunk component on its light prefab. Enabling or
 * disabling the asset clears the cache, so the next GetChunk call looks it up again.
 */
using Valrarel.Handle;
using UnityEngine;

namespace Priterix.LevelGeneration
{
	public class ChunkAsset : PrefabHandle
	{
		#region Constructors
		public ChunkAsset()
		{

		}
		#endregion

		#region Private Variables
		Chunk chunk_;
		#endregion

		#region Public Methods
		public Chunk GetChunk()
		{
			if(chunk_ == null)
			{
				chunk_ = GetLightPrefab().GetComponent<Chunk>();
			}

			return chunk_;
		}

		void OnEnable()
		{
			chunk_ = null;
		}
		#endregion

		#region Event Handlers
		void OnDisable()
		{
			chunk_ = null;
		}
		#endregion
	} // ChunkAsset class
} // Priterix.LevelGeneration namespace
