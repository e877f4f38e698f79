/*
 * Instantiates a list of prefabs through IInstantiator handles, either automatically in Awake or
 * Start according to initialize_mode_, or on demand. Each instance is parented under this object
 * and moved to the load point for its index, cycling through the points when there are fewer
 * points than prefabs. With set_parent_ off, it is placed at this object's position instead.
 * prefab_number_ carries the loop index into InstatiateGameObject, so each loop sets it before
 * instantiating.
 */
using Valrarel.Data;
using Valrarel.Handle;
using Valrarel.Utilities;
using System.Collections.Generic;
using UnityEngine;

namespace Valrarel.Tools
{
    public class PrefabLoaderComponent : MonoBehaviour
    {
        #region Fields
        [SerializeField]
        ActivationModeEnum initialize_mode_;

        /// <summary>
        /// An entry that is not an IInstantiator, including null, is logged as an error by
        /// LoadPrefab and produces no instance.
        /// </summary>
        [SerializeField]
        [Tooltip("for each null item gets the list from tile container data")]
        protected List<IdentifiableAsset> prefabs_handle_;

        [SerializeField]
        [Tooltip("load prefabs on these points in order")]
        protected List<Transform> load_points_;

        /// <summary>
        /// Index of the item being loaded, used to choose a load point.
        /// </summary>
        protected int prefab_number_;

        [SerializeField]
        protected bool set_parent_ = true;

        [SerializeField]
        protected bool show_gizamo_ = true;
        [SerializeField]
        protected Color gizmo_color_ = Color.white;
        [SerializeField]
        protected float gizmo_size_ = 0.5f;
        #endregion

        #region MonoBehaviour Methods
        void Awake()
        {
            // Only AtAwake loads here; every other mode does nothing in Awake.
            switch (initialize_mode_)
            {
                case ActivationModeEnum.AtAwake:
                    LoadPrefabs();
                    break;
            }
        }
        private void Start()
        {
            switch (initialize_mode_)
            {
                case ActivationModeEnum.AtStart:
                    LoadPrefabs();
                    break;
            }
        }
        #endregion

        #region Methods
        public void LoadPrefabs()
        {
            LoadPrefabs(prefabs_handle_);
        }
        /// <summary>
        /// Calls InstatiateGameObject directly, with no type check on the entries.
        /// </summary>
        public void LoadPrefabs(List<IInstantiator> game_objects_instantiator)
        {
            for (int i = 0; i < game_objects_instantiator.Count; i++)
            {
                prefab_number_ = i;
                InstatiateGameObject(game_objects_instantiator[i]);
            }
        }
        public virtual void LoadPrefabs(List<IdentifiableAsset> game_objects_instantiator)
        {
            for (int i = 0; i < game_objects_instantiator.Count; i++)
            {
                prefab_number_ = i;
                LoadPrefab(game_objects_instantiator[i]);
            }
        }

        public List<GameObject> LoadAndReturnPrefabs()
        {
            return LoadAndReturnPrefabs(prefabs_handle_);
        }
        public List<GameObject> LoadAndReturnPrefabs(List<IInstantiator> game_objects_instantiator)
        {
            List<GameObject> loaded_prefabs = new List<GameObject>();

            for (int i = 0; i < game_objects_instantiator.Count; i++)
            {
                prefab_number_ = i;
                loaded_prefabs.Add(InstatiateGameObject(game_objects_instantiator[i]));
            }
            return loaded_prefabs;
        }
        public virtual List<GameObject> LoadAndReturnPrefabs(List<IdentifiableAsset> game_objects_instantiator)
        {
            List<GameObject> loaded_prefabs = new List<GameObject>();

            for (int i = 0; i < game_objects_instantiator.Count; i++)
            {
                prefab_number_ = i;
                // A failed entry adds null, so the result keeps the same count and order as the
                // input.
                loaded_prefabs.Add(LoadPrefab(game_objects_instantiator[i]));
            }
            return loaded_prefabs;
        }
        /// <summary>
        /// Called on its own, this does not set prefab_number_, so it uses whatever index the last
        /// loop left (0 initially).
        /// </summary>
        public GameObject LoadPrefab(IdentifiableAsset prefab_handle)
        {
            IInstantiator game_object_instantiator_ = prefab_handle as IInstantiator;
            if (game_object_instantiator_ != null)
            {
                return InstatiateGameObject(game_object_instantiator_);
            }
            else
            {
                LogUtility.Log(LogUtility.GetGameObjectFullName(gameObject), prefab_handle + " isn't IGameObjectInstantiator!", LogTypeEnum.Error);
                return null;
            }
        }

        // Event Handlers
        public void Initialize_EventHandler(object sender, object parameter)
        {
            // Both arguments are ignored; the serialized list is loaded.
            LoadPrefabs();
        }

        GameObject InstatiateGameObject(IInstantiator game_object_instantiator)
        {
            GameObject loaded_game_object = game_object_instantiator.AcquireInstance(false);
            if (set_parent_)
            {
                // Parenting without keeping world position and zeroing the local position puts the
                // instance on this object. A load point then overrides it: 5 prefabs over 2 points
                // use points 0, 1, 0, 1, 0.
                loaded_game_object.transform.SetParent(transform, false);
                loaded_game_object.transform.localPosition = Vector3.zero;

                if (load_points_.Count != 0)
                    loaded_game_object.transform.position = load_points_[prefab_number_ % load_points_.Count].position;
            }
            else
            {
                // An unparented instance goes to this object's world position, and load points are
                // ignored.
                loaded_game_object.transform.position = transform.position;
            }
            return loaded_game_object;
        }

        void OnDrawGizmos()
        {
            if (show_gizamo_)
            {
                Gizmos.color = gizmo_color_;
                Gizmos.DrawWireSphere(transform.position, gizmo_size_);
                Gizmos.DrawSphere(transform.position, 0.3f);
            }
        }
        #endregion
    }
}
