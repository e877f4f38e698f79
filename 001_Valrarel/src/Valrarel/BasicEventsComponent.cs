/*
 * Exposes three Unity lifecycle moments as configurable ValrarelEvents, each invoked with this
 * component as both arguments: Awake, Start and the first Update. A flag set in Awake and cleared
 * after the first Update makes on_first_update_ fire once per instance.
 */
using Valrarel;
using Valrarel.Events;
using UnityEngine;

namespace Valrarel
{
    public class BasicEventsComponent : MonoBehaviour
    {
        [SerializeField, ValrarelEventAttribute(typeof(BasicEventsComponent), "sender")]
        private ValrarelEvent on_awake_;
        [SerializeField, ValrarelEventAttribute(typeof(BasicEventsComponent), "sender")]
        private ValrarelEvent on_start_;
        [SerializeField, ValrarelEventAttribute(typeof(BasicEventsComponent), "sender")]
        private ValrarelEvent on_first_update_;

        private bool first_time_;

        private void Awake()
        {
            // Set in Awake so the flag is already true before Unity runs any Update on this
            // component.
            first_time_ = true;

            on_awake_.InvokeEvent(this, this);
        }

        private void Start()
        {
            on_start_.InvokeEvent(this, this);
        }

        private void Update()
        {
            if (first_time_)
            {
                on_first_update_.InvokeEvent(this, this);

                first_time_ = false;
            }
        }
    }
}
