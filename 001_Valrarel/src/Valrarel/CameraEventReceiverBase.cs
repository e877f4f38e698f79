/*
 * Base for components that forward camera callbacks to another behaviour. It holds a serialized
 * MonoBehaviour and lazily casts it to ICameraEventReceiver, caching the result for the
 * subclasses. ExecuteInEditMode lets those callbacks run in the editor too.
 */
using UnityEngine;

using Valrarel;

namespace Valrarel
{
    [ExecuteInEditMode]
    public class CameraEventReceiverBase : MonoBehaviour
    {
        [SerializeField]
        private MonoBehaviour event_receiver_;
        private ICameraEventReceiver cached_event_receiver_;

        protected ICameraEventReceiver GetEventReceiver()
        {
            // If event_receiver_ doesn't implement ICameraEventReceiver, the cast gives null and
            // is attempted again on every call. Subclasses then call a method on that null.
            if(cached_event_receiver_ == null)
            {
                cached_event_receiver_ = event_receiver_ as ICameraEventReceiver;
            }

            return cached_event_receiver_;
        }

        private void Start()
        {
        }
    }
}
