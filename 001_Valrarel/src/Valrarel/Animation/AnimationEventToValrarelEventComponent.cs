/*
 * Lets an animation event raise one ValrarelEvent from a serialized list by index, passing this
 * component as both sender arguments.
 */
using Valrarel.Events;
using System.Collections.Generic;
using UnityEngine;

namespace Valrarel.Animation
{
    public class AnimationEventToValrarelEventComponent : MonoBehaviour
    {
        [SerializeField, ValrarelEventAttribute(typeof(AnimationEventToValrarelEventComponent), "sender")]
        private List<ValrarelEvent> events_;

        /// <summary>
        /// event_index must be within events_; otherwise the List indexer throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public void InvokeEvent(int event_index)
        {
            events_[event_index].InvokeEvent(this, this);
        }
    }
}
