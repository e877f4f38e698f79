using System.Collections.Generic;
using Valrarel.Utilities;
using UnityEngine;
using Priterix.Utilities;
using Priterix.VFX.Throw;

namespace Priterix.VFX.DarkParticle
{
    /// <summary>
    /// Component for dark particle.
    /// </summary>
    public class DarkParticleComponent : MonoBehaviour, IThrowable
    {
        #region Private Fields
        [SerializeField]
        private Animator animator_;

        [SerializeField]
        private List<string> state_names_;
        #endregion

        #region IThrowable functions
        /// <summary>
        /// Called when the corpse part throw ended.
        /// </summary>
        /// <param name="throw_effect">Throw effect.</param>
        public void ThrowEnded(ThrowEffect throw_effect)
        {
            PriterixUtility.DropDark(throw_effect.pEndPoint.transform.position);
            GameObjectUtility.Release(gameObject);
        }

        /// <summary>
        /// Called when the corpse part throw starts.
        /// </summary>
        /// <param name="throw_effect">Throw effect.</param>
        public void ThrowStarting(ThrowEffect throw_effect)
        {
        }

        /// <summary>
        /// Called when the corpse part throw started.
        /// </summary>
        /// <param name="throw_effect">Throw effect.</param>
        public void ThrowStarted(ThrowEffect throw_effect)
        {
            animator_.Play(RandomUtility.GetRandomItem(state_names_));
        }

        /// <summary>
        /// Called when the corpse part throw is updaed.
        /// </summary>
        /// <param name="throw_effect">Throw effect.</param>
        public void ThrowUpdate(ThrowEffect throw_effect)
        {
        }

        /// <summary>
        /// Called when the corpse part receives a throw notification.
        /// </summary>
        /// <param name="throw_effect">Throw effect.</param>
        /// <param name="notification">Notification.</param>
        public void ThrowNotification(ThrowEffect throw_effect, int notification)
        {
        }
        #endregion
    }
}
