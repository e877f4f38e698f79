/*
 * Returns the spark hit effect's object to the pool when OnHitAnimationOver is called.
 */
using UnityEngine;
using Priterix.Utilities;
using Priterix.Effect;
using Valrarel.Pool;

namespace Priterix.Champion.ElectrifiedPower
{
    public class SparkHitEffect : MonoBehaviour
    {
        public void OnHitAnimationOver()
        {
            ObjectPool.sSingleton.ReleaseInstance(gameObject);
        }
    }
}
