using System.Collections.Generic;
using Valrarel.Utilities;
using UnityEngine;

namespace Priterix.VFX.DarkParticle
{
    public class DarkDropComponent : MonoBehaviour
    {
        #region Private Fields
        [SerializeField]
        private Animator animator_;

        [SerializeField]
        private List<string> state_names_;
        #endregion

        #region Callbacks
        /// <summary>
        /// Dark particle component is acquired by a spawner.
        /// </summary>
        /// <param name="sender">Event sender, simply forwarded.</param>
        /// <param name="parameter">Event parameter, simply forwarded.</param>
        private void OnAcquired_EventHandler(object sender, object parameter)
        {
            animator_.Play(RandomUtility.GetRandomItem(state_names_));
        }
        #endregion

        #region Animator events
        /// <summary>
        /// Animator event called when animation reaches the end.
        /// </summary>
        public void AnimationEnded()
        {
            GameObjectUtility.Release(gameObject);
        }
        #endregion
    }
}
