/*
 * Thrown web projectile: it receives throw callbacks as an IThrowable. When the throw ends, it
 * spawns the ground web prefab at its landing position and returns itself to the pool. OnCreated
 * must run first, because landing uses the cached transform and game object.
 */
using UnityEngine;

using Valrarel.Handle;
using Valrarel.Pool;
using Priterix.VFX.Throw;
using Priterix.VFX;

namespace Priterix.Enemy {
    public class SpiderThrowableComponent : MonoBehaviour, Priterix.VFX.Throw.IThrowable {
        private Transform m_transform;
        private GameObject m_gameobject;

        private Throwable m_throwable;

        [SerializeField]
        private PrefabHandle m_webSpiderOnGround;

        public void OnCreated_EventHandler(System.Object sender, System.Object parameter) {
            InitializeOnCreated();
        }

        private void InitializeOnCreated() {
            m_transform = GetComponent<Transform>();

            m_gameobject = gameObject;

            m_throwable = GetComponent<Throwable>();
        }

        private void OnLand() {
            // The web is placed at this projectile's position before the projectile is released,
            // while its transform still holds the landing point.
            GameObject i = m_webSpiderOnGround.AcquireInstance(false);
            i.transform.position = m_transform.position;

            ObjectPool.sSingleton.ReleaseInstance(m_gameobject);
        }


        public void ThrowStarting(Priterix.VFX.Throw.ThrowEffect throw_effect) {
        }
        public void ThrowStarted(Priterix.VFX.Throw.ThrowEffect throw_effect) {
        }
        public void ThrowEnded(Priterix.VFX.Throw.ThrowEffect throw_effect) {
            OnLand();
        }
        public void ThrowUpdate(Priterix.VFX.Throw.ThrowEffect throw_effect) {
        }
        public void ThrowNotification(Priterix.VFX.Throw.ThrowEffect throw_effect, int notification) {
        }
    }
}
