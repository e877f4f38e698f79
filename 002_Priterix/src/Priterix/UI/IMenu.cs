/*
 * Menu contract: focus gained, focus lost, and an update returning a bool.
 */
using UnityEngine;

namespace Priterix.UI
{
    public interface IMenu
    {
        void MenuCameUnderFocus();
        void MenuExitedFocus();
        bool ActiveMenuUpdate();
    }
}
