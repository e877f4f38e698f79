/*
 * Forwards the explosion animation's completion event from its own object to the linked
 * ExplosiveHazzard, which then enters cooldown.
 */
using UnityEngine;

namespace Priterix.Hazard
{
    public class ExplosiveHazzardExplosionEventReceiver : MonoBehaviour
    {
        [SerializeField]
        ExplosiveHazzard hazzard;

        public void AnimationEvent_ExplosionDone()
        {
            hazzard.AnimationEvent_ExplosionDone();
        }
    }

}
