/*
 * When the pool reports this object created, it hooks the Xffect component's deactivation event,
 * so each deactivation releases m_gameObject back to ObjectPool.sSingleton.
 */
using UnityEngine;

using Valrarel.Pool;

namespace Priterix.VFX
{
    public class XffectReleaseOnDisable : MonoBehaviour
    {
        [SerializeField]
        private GameObject m_gameObject;

        [SerializeField]
        private Xft.XffectComponent m_xffectComponent;

        public void Pool_OnCreated_EventHandler(object sender, object parameter)
        {
            // Every call adds another subscription, so the release runs once per call made before
            // a deactivation.
            m_xffectComponent.OnDeactiving += XffectReleaseOnDisable_OnDeactiving;
        }

        private void XffectReleaseOnDisable_OnDeactiving(Xft.XffectComponent obj)
        {
            ObjectPool.sSingleton.ReleaseInstance(m_gameObject, false);
        }
    }
}
