/*
 * Reports a world position, whether the UI is active, and whether inactive UI is destroyed.
 */
using UnityEngine;

namespace Priterix.UI
{
    public interface IWorldSpaceUIController
    {
        Vector3 GetWorldSpacePosition();
        bool IsActive();
        bool DestroyUIWhenNotActive();
    }
}
