/*
 * Relays Unity's OnBecameVisible and OnBecameInvisible messages, which need a renderer on the same
 * object, to two inspector events, passing this component as both sender and parameter.
 */
using Valrarel;
using Valrarel.Events;
using UnityEngine;

namespace Priterix
{
    public class OnVisiblityChangedCallBackRelayComponent : MonoBehaviour
    {
        [SerializeField, ValrarelEvent(typeof(OnVisiblityChangedCallBackRelayComponent), "sender")]
        ValrarelEvent on_become_visible_;

        [SerializeField, ValrarelEvent(typeof(OnVisiblityChangedCallBackRelayComponent), "sender")]
        ValrarelEvent on_become_invisible_;

        void OnBecameInvisible()
        {
            on_become_invisible_.InvokeEvent(this, this);
        }

        void OnBecameVisible()
        {
            on_become_visible_.InvokeEvent(this, this);
        }
    }
}
