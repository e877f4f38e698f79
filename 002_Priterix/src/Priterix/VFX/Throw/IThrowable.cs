/*
 * Receives a callback for each stage of a ThrowEffect, and every call is passed the effect itself.
 */
using UnityEngine;

namespace Priterix.VFX.Throw
{
    public interface IThrowable
    {
        void ThrowStarting(ThrowEffect throw_effect);
        void ThrowStarted(ThrowEffect throw_effect);
        void ThrowEnded(ThrowEffect throw_effect);
        void ThrowUpdate(ThrowEffect throw_effect);
        
        /// <summary>
        /// Extra hook that passes an integer notification along with the effect.
        /// </summary>
        void ThrowNotification(ThrowEffect throw_effect, int notification);
    }
}
