/*
 * Describes a prefab source that gives a normal prefab and a light prefab, and says whether a
 * light prefab should be built. PrefabInstantiatorHandle leaves all three members abstract for
 * subclasses such as PrefabHandle.
 */
using UnityEngine;
using Valrarel.Handle;
using Valrarel.Pool;
using Valrarel.Utilities;

namespace Valrarel
{	
	public interface IPrefabInstantiator
	{
		GameObject GetLightPrefab();
		GameObject GetPrefab();
		bool MakeLightPrefab
		{
			get;
		}
	}
}

namespace Valrarel.Handle
{
	public abstract class PrefabInstantiatorHandle : InstantiatorHandle, IInstantiator, IPrefabInstantiator
	{
		public abstract bool MakeLightPrefab
		{
			get;
		}

		abstract public GameObject GetPrefab ();
		abstract public GameObject GetLightPrefab ();
	}
}
