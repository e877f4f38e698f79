using UnityEngine;

namespace Valrarel.Handle
{
    /// <summary>
    /// Can be the used as the <see cref="ControlHandleStack"/>s items
    /// to make their states (Used, Unused, Active, Deactive) be notified by callbacks.
    /// </summary>
    public abstract class ControlHandle : MonoBehaviour
    {
        public abstract void Push();
        public abstract void Pop();

        public abstract void Used();
        public abstract void Activated();
        public abstract void Deactivated();

        void Push_EventHandler(object sender, object parameter)
        {
            Push();
        }

        void Pop_EventHandler(object sender, object parameter)
        {
            Pop();
        }
    }
}
