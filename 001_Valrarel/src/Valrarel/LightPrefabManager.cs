/*
 * Keeps one inactive light copy per handle, parented under this object. The copy is built on the
 * first request and then served from the dictionary. Awake sets the singleton and creates the
 * dictionary, so it must run before any GetLightPrefab call.
 */
using System.Collections.Generic;
using UnityEngine;
using Valrarel.Handle;
using Valrarel.Utilities;
using Valrarel.Pool;

namespace Valrarel
{	
	public class LightPrefabManager : MonoBehaviour
	{
		public static LightPrefabManager sSingleton {get; private set;}

		Dictionary<PrefabInstantiatorHandle, GameObject> light_prefabs_;
		void Awake()
		{
			light_prefabs_ = new Dictionary<PrefabInstantiatorHandle, GameObject>();
			sSingleton = this;
		}

		void AddLightPrefab(PrefabInstantiatorHandle handle, GameObject light_prefab)
		{
			// Dictionary.Add throws on a duplicate handle; GetLightPrefab checks for the key
			// before calling this.
			light_prefabs_.Add(handle, light_prefab);
			light_prefab.SetActive(false);
			light_prefab.transform.SetParent(this.transform);
		}

		public GameObject GetLightPrefab(PrefabHandle handle)
		{
			if(light_prefabs_.ContainsKey(handle))
			{
				return light_prefabs_[handle];
			}
			else
			{
				if(handle.MakeLightPrefab)
				{
					// Takes an instance without preordering dependencies, light-clones it, stores
					// the clone, and only then releases the instance, since the clone is made from
					// the live instance.
					var clone = handle.AcquireInstance(false, false);

					var light_clone = GameObjectUtility.LightClone(clone.transform, false).gameObject;
					AddLightPrefab(handle, light_clone);
					GameObjectUtility.Release(clone, true);

					return light_clone;
				}
				else
				{
					return handle.GetLightPrefab();
				}
			}
		}
	}
}
