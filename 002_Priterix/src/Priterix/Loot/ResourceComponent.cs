/*
 * Handles a collectible resource pickup. Awake caches its transform and trigger collider, and Drop
 * moves it to a position and re-enables the collider. Trigger_OnEnter pays value_ to the collector
 * that touched it, plays the collect sound and returns the object to the pool.
 */
using UnityEngine;

using Valrarel.FMOD;
using Valrarel.Pool;
using Valrarel.Utilities;

namespace Priterix.Loot
{
    public class ResourceComponent : MonoBehaviour
    {
        #region PRIVATE VARIABLES
        private Transform m_transform;
        private Collider2D m_triggerCollider;
        #endregion

        #region EDITOR EXPOSED VARIABLES
        [SerializeField] private int value_ = default;
		[SerializeField] private FMODEvent collect_fmod_event_ = default;
        #endregion

        #region UNITY METHODS
        private void Awake()
        {
            this.Initialize();
        }
        #endregion

        #region PUBLIC METHODS
        public void Initialize()
        {
            this.m_transform = GetComponent<Transform>();
            this.m_triggerCollider = GetComponent<Collider2D>();
        }

        public void Drop(Vector2 position, Vector2 direction, float speed)
        {
            this.m_transform.position = position;
            this.m_triggerCollider.enabled = true;
        }

        public void Trigger_OnEnter(object sender, object parameter)
        {
            // The parameter must be a Collider2D or the cast throws. A collider without an
            // IResourceCollector gets nothing, yet the object is still released to the pool below.
            var resourceCollector = ((Collider2D)parameter).GetComponent<IResourceCollector>();

            if (resourceCollector != null)
            {
                resourceCollector.AddCrystal(this.value_);
            }

			var eventPath = this.collect_fmod_event_.GetEventPath();
			// An empty event path means no collect sound is configured, so none is played.
			if(! string.IsNullOrEmpty(eventPath))
			{
				FMODUtility.PlayFMODOneShot(this, eventPath);
			}

            ObjectPool.sSingleton.ReleaseInstance(this.gameObject);
        }
        #endregion
    }
}
