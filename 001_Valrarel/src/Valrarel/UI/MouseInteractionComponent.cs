/*
 * Forwards Unity's mouse callbacks on this object to four inspector-wired events. Unity calls
 * these only for objects with a collider.
 */
using Valrarel.Events;
using UnityEngine;

namespace Valrarel.UI
{
    public class MouseInteractionComponent : MonoBehaviour
    {
        #region Fields
        /// <summary>
        /// Each event is raised with this component as both sender and argument.
        /// </summary>
        [SerializeField]
        [ValrarelEvent(typeof(MouseInteractionComponent), "sender")]
        ValrarelEvent on_mouse_enter_;
        [SerializeField]
        [ValrarelEvent(typeof(MouseInteractionComponent), "sender")]
        ValrarelEvent on_mouse_exit_;
        [SerializeField]
        [ValrarelEvent(typeof(MouseInteractionComponent), "sender")]
        ValrarelEvent on_mouse_down_;
        [SerializeField]
        [ValrarelEvent(typeof(MouseInteractionComponent), "sender")]
        ValrarelEvent on_mouse_up_;
        #endregion

        #region MonoBehaviour Methods
        void OnMouseEnter()
        {
            on_mouse_enter_.InvokeEvent(this, this);
        }
        void OnMouseExit()
        {
            on_mouse_exit_.InvokeEvent(this, this);
        }
        void OnMouseDown()
        {
            on_mouse_down_.InvokeEvent(this, this);
        }
        void OnMouseUp()
        {
            on_mouse_up_.InvokeEvent(this, this);
        }
        #endregion
    }
}
