/*
 * Returns this skull effect's object to the pool when Destroy is called.
 */
using UnityEngine;
using Valrarel.Data;
using Priterix.Effect;
using FMOD = Valrarel.FMOD;
using Valrarel.Pool;

namespace Priterix.Champion
{
    public class SkullDestroyEffect : MonoBehaviour
    {
        public void Destroy()
        {
            ObjectPool.sSingleton.ReleaseInstance(gameObject);
        }
    }
}
