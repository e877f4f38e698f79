/*
 * Sequence asset that also gives access to the HomeIdleSequenceComponent on its light prefab.
 */
using UnityEngine;
using Priterix.Narrative;
using Priterix.Utilities;

namespace Priterix.Family
{
	public class HomeIdleSequenceAsset : Narrative.SequenceAsset
	{
		HomeIdleSequenceComponent home_idle_component_;

		public HomeIdleSequenceComponent GetHomeIdleComponent()
		{
			// The component is looked up once and cached, and later calls reuse the stored
			// reference.
			if (home_idle_component_ == null)
			{
				home_idle_component_ = GetLightPrefab ().GetComponent<HomeIdleSequenceComponent> ();
			}
			return home_idle_component_;
		}
	}
}
