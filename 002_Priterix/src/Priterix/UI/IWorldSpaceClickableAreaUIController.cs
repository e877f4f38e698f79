/*
 * Extends the world-space UI contract with a size, a click action and an element controller.
 */
using UnityEngine;

namespace Priterix.UI
{
    public interface IWorldSpaceClickableAreaUIController : IWorldSpaceUIController
    {
        Vector2 GetSize();
        void Click();
        IUIElementController GetUIElementController();
    }
}
