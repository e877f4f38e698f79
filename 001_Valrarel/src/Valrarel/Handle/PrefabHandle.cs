/*
 * Names a prefab either by direct GameObject reference or by a Resources name, chosen by
 * is_resource_, and produces instances of it. By default instances come from ObjectPool, and
 * dependent categories and handles are preordered first; otherwise the prefab is cloned directly.
 * In play mode, resource prefabs are not returned by GetPrefab, and GetLightPrefab hands back
 * LightPrefabManager's cached light copy. The prefab name is cached lazily, and Initialize resets
 * that cache.
 */
using System.Text;
using UnityEngine.Serialization;
using UnityEngine;
using Valrarel.Utilities;
using Valrarel.Pool;
using System.Collections.Generic;


namespace Valrarel.Handle
{
	public class PrefabHandle : PrefabInstantiatorHandle
	{
		[FormerlySerializedAs("game_object_prefab_")]
		[SerializeField]
		[HideInInspector]
		private GameObject normal_prefab_;
		[SerializeField]
		[FormerlySerializedAs("game_object_resource_name_")]
		[HideInInspector]
		private string prefab_resource_name_;
		[HideInInspector]
		[FormerlySerializedAs("prefab_path_")]
		[SerializeField]
		private string prefab_resource_path_;
		[SerializeField]
		[HideInInspector]
		private string prefab_resource_guid_;
		
		[SerializeField]
		private bool acquire_from_pool_;
		[SerializeField]
		private bool is_resource_;
		
		[SerializeField]
		private List<EnumInt> preorder_categories_;
		[SerializeField]
		private List<PrefabHandle> preorder_handles_;
		[SerializeField]
		[Tooltip("Negative value means no max limit")]
		private int preorder_max_;

		/// <summary>
		/// Defaults are pooled acquisition and no preorder limit.
		/// </summary>
		public PrefabHandle ()
		{
			acquire_from_pool_ = true;
			preorder_max_ = -1;
		}

		#region Properties
		public string pPrefabResourceName { get {return prefab_resource_name_;} }
		public string pPrefabResourcePath { get {return prefab_resource_path_;} }
		public string pPrefabResourceGUID { get {return prefab_resource_guid_;} }

		public bool pAcquireFromPool {get{return acquire_from_pool_;} set{acquire_from_pool_ = value;}}

		public bool pIsResource { get {return is_resource_;} }

		//negative value means no max limit
		public int pPreorderMax { get {return preorder_max_;} }

		/// <summary>
		/// Guards prefab_name_; Initialize clears it so the next PrefabName read picks up the newly
		/// assigned prefab.
		/// </summary>
		bool is_initialized_;
		string prefab_name_;
		void CachePrefabName()
		{
			if(is_resource_)
			{
				prefab_name_ = prefab_resource_name_;
			}
			else
			{
				prefab_name_ = normal_prefab_.name;
			}

			is_initialized_ = true;
		}
		public string PrefabName
		{
			get
			{
				if(!is_initialized_)
				{
					CachePrefabName();
				}
				return prefab_name_;
			}
		}

		public bool HasPrefabAssigned()
		{
			if(is_resource_)
			{
				return !string.IsNullOrEmpty(prefab_resource_name_);
			}
			else
			{
				return normal_prefab_ != null;
			}
		}
		#endregion
		/// <summary>
		/// Unlike GetPrefab, this loads a resource prefab even in play mode.
		/// </summary>
		public GameObject ForceGetPrefab()
		{
			if(is_resource_)
			{
				return GetResourcePrefab();
			}
			else
			{
				return normal_prefab_;
			}
		}

		public override GameObject GetPrefab ()
		{
			if(is_resource_)
			{
				// In play mode, resource handles log an error and give null; callers go through
				// GetLightPrefab instead.
				if(Application.isPlaying)
				{
					Debug.LogError("Resource Prefab is not available in play mode! use pLightPrefab instead.", this);
					return null;
				}
				return GetResourcePrefab();
			}
			else
			{
				return normal_prefab_;
			}
		}

		public override GameObject GetLightPrefab ()
		{
			if(Application.isPlaying)
			{
				// LightPrefabManager builds and caches a light copy on the first request for this
				// handle, because MakeLightPrefab is true.
				return LightPrefabManager.sSingleton.GetLightPrefab(this).gameObject;
			}
			else
			{
				throw new System.Exception("Light prefab is not available when not playing!");
			}
		}

		public override bool MakeLightPrefab
		{
			get
			{
				return true;
			}
		}

		public GameObject GetResourcePrefab()
		{
			// Loads by name on every call; the result is null if the loaded asset is not a
			// GameObject.
			GameObject prefab = Resources.Load(pPrefabResourceName) as GameObject;
			
			return prefab;
		}

		public GameObject GetNormalPrefab()
		{
			return normal_prefab_;
		}

		public void Initialize(GameObject game_object, bool acquire_from_pool)
		{
			normal_prefab_ = game_object;
			acquire_from_pool_ = acquire_from_pool;

			is_initialized_ = false;
		}


		//this one will force creating a prefab clone
		public virtual GameObject ForceClonePrefab()
		{
			if(pIsResource)
			{
				GameObject prefab = GetResourcePrefab();
				GameObject clone = GameObjectUtility.CreateGameObjectInstance(prefab, false);
				return clone;
			}
			else if(normal_prefab_ != null)
			{
				GameObject clone = GameObjectUtility.CreateGameObjectInstance(normal_prefab_, false);
				return clone;
			}
			else
			{
				StringBuilder stb = new StringBuilder();
				stb.Append("Can't create gameobject instance because '");
				stb.Append(name);
				stb.Append("' prefab isn't set!");
				LogUtility.Log("PooledObjectKeyAsset", stb.ToString(), LogTypeEnum.Error);
				return null;
			}
		}

		public GameObject AcquireInstance(string new_name, bool pool_only_ = false)
		{
			GameObject clone = AcquireInstance(pool_only_);
			clone.name = new_name;
			return clone;
		}

		public GameObject AcquireInstance(bool pool_only_, bool preorder_dependencies)
		{
			// The pooled path can preorder dependencies for one instance before acquiring. The
			// direct-clone path ignores both pool_only_ and preorder_dependencies.
			if(acquire_from_pool_)
			{
				if(preorder_dependencies)
				{
					PreorderDependencies(1);
				}
				return ObjectPool.sSingleton.AcquireInstance(this, pool_only_);
			}
			else
			{
				return ForceClonePrefab();
			}
		}

		public override GameObject AcquireInstance(bool pool_only_ = false)
		{
			// The default call preorders dependencies; LightPrefabManager calls the two-argument
			// overload with false to skip that step.
			return AcquireInstance(pool_only_, true);
		}

		//This preorders all dependencies, called before this one is preordered!
		public virtual void PreorderDependencies(int count)
		{
			// Every listed category and handle is asked for the same count as this request.
			for(int i = 0; i < preorder_categories_.Count; ++i)
			{
				var category = preorder_categories_[i];
				ObjectPool.sSingleton.PreorderCategory(category.enum_int_, count);
			}

			for(int i = 0; i < preorder_handles_.Count; ++i)
			{
				var handle = preorder_handles_[i];
				ObjectPool.sSingleton.PreorderHandle(handle, count);
			}
		}

		/// <summary>
		/// Caps a requested count. For example, with max 3 a request of 5 gives 3; with max -1 it
		/// gives 5; with max 0 it gives 0.
		/// </summary>
		public virtual int GetPreorderCount(int requested_count)
		{
			if(preorder_max_ < 0)
			{
				return requested_count;
			}
			else
			{
				return Mathf.Min(requested_count, preorder_max_);
			}
		}
	}
}
