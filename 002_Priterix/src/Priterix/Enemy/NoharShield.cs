/*
 * Shield enemy spawned during the ray attack. It exposes its main animator, and its
 * AnimationEvent_Die handler returns the object to the pool.
 */
using UnityEngine;
using Valrarel.Pool;

namespace Priterix.Enemy
{
    public class NoharShield : EnemyBase
    {
        [SerializeField]
        Animator main_animator_;

        public Animator pMainAnimator { get { return main_animator_; } }

        void AnimationEvent_Die()
        {
            ObjectPool.sSingleton.ReleaseInstance(this.gameObject);
        }
    }
}
