/*
 * Returns this hit effect object to the object pool when its animation reports that it has
 * finished.
 */
using UnityEngine;
using Valrarel.Pool;

namespace Priterix
{
    public class ShootableHitEffect : MonoBehaviour {

        public void OnHitAnimationOver()
        {
            ObjectPool.sSingleton.ReleaseInstance(this.gameObject);
        }

    }
}
