/*
 * Holds methods for animation events that hide, destroy or pool-release the object when an
 * animation ends. Each one does nothing while enabled_ is false.
 */
using UnityEngine;

namespace Priterix.Animation
{
	public class AnimationEventKing : MonoBehaviour
	{
		[SerializeField]
		Valrarel.Pool.PooledObjectComponent pooledObject;

		[SerializeField]
		bool
			disableOnAwake;

		public bool enabled_ = true;
		
		void Awake()
		{
			if (disableOnAwake)
			{
				gameObject.SetActive(false);
			}
		}

		/// <summary>
		/// Disables at animation end.
		/// </summary>
		public void DisableAtAnimationEnd()
		{
			if(enabled_)
				gameObject.SetActive(false);
		}

		/// <summary>
		/// Destroys at animation end.
		/// </summary>
		public void DestroyAtAnimationEnd()
		{
			if(enabled_)
				Destroy(gameObject);
		}

		public void ReleaseToPoolAtAnimationEnd()
		{
			// Releases the referenced pooled object's GameObject, which need not be the one this
			// component sits on.
			if(enabled_)
				Valrarel.Pool.ObjectPool.sSingleton.ReleaseInstance(pooledObject.gameObject, false);
		}
	}
}
