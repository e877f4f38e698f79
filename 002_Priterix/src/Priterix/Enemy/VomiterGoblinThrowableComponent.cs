/*
 * Returns its game object to the shared object pool when OnLand runs, using the reference cached
 * when OnCreated_EventHandler is invoked.
 */
using System;

using UnityEngine;

using Valrarel.Pool;

using Priterix.Enemy;

namespace Priterix.Enemy
{
    public class VomiterGoblinThrowableComponent : MonoBehaviour
    {
        private GameObject m_gameobject;

        public void OnCreated_EventHandler(System.Object sender, System.Object parameter)
        {
            InitializeOnCreated();
        }

        private void InitializeOnCreated()
        {
            m_gameobject = gameObject;
        }

        private void OnLand()
        {
            // OnCreated_EventHandler must have run first, or m_gameobject is still unset when it
            // is released.
            ObjectPool.sSingleton.ReleaseInstance(m_gameobject, false);
        }
    }
}
