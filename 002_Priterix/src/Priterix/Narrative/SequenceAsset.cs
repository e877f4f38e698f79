/*
 * Prefab handle for a sequence that never takes its instances from a pool. On first request it
 * finds the SequenceComponent on its light prefab and caches it for later calls.
 */
using Valrarel;
using Valrarel.Handle;
namespace Priterix.Narrative
{
	public class SequenceAsset : PrefabHandle
	{
		private SequenceComponent sequence_component_;
		
		public SequenceAsset()
		{
			pAcquireFromPool = false;
		}

		public SequenceComponent GetSequenceComponent()
		{
			if (sequence_component_ == null)
            {
                sequence_component_ = GetLightPrefab().GetComponent<SequenceComponent>();
            }
            return sequence_component_;
		}
	}
}
