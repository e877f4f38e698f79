/*
 * Each frame, while handle_ is not itself active, copies into it the values of whichever handle is
 * active and enabled on ManorComponent's stack. MimicManager copies the manager's last values
 * instead.
 */
using Valrarel.Handle;
using UnityEngine;

namespace Priterix.Home
{
    public class MimicManor : MonoBehaviour
    {
        [SerializeField]
        ManorManagerHandle handle_;
        
        private void Update()
        {
            var stack = ManorComponent.sSingleton.pControlHandleStack;
            if (!stack.IsHandleActive(handle_)
                && stack.pActiveHandle != null &&
                stack.pActiveHandle.isActiveAndEnabled)
            {
                handle_.CloneFromHandle(
                    stack.pActiveHandle);
            }
        }

        public void MimicManager()
        {
            handle_.CloneFromManager();
        }
    }
}
