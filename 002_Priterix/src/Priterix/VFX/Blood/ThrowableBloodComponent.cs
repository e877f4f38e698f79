/*
 * Turns a thrown blood drop into a ground blood instance at its landing point, then returns the
 * drop to the object pool. InitializeOnCreated caches references and hooks OnLand.
 */
using UnityEngine;

using Valrarel.Handle;
using Valrarel.Pool;

namespace Priterix.VFX.Blood
{
	public class ThrowableBloodComponent : MonoBehaviour
	{
		[SerializeField]
		private PrefabHandle m_bloodOnGround; 

		private GameObject m_gameobject;
		private Transform m_transform;

		public void InitializeOnCreated(object sender, object parameter)
		{
			m_gameobject = gameObject;
			m_transform = GetComponent<Transform>();

			GetComponent<Throwable>().AddOnLandEvent(OnLand);
		}

		private void OnLand()
		{
			var blood = m_bloodOnGround.AcquireInstance();
			blood.transform.position = m_transform.position;

			ObjectPool.sSingleton.ReleaseInstance(m_gameobject);
		}
	}
}
