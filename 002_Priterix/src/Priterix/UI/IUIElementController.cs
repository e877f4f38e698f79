using UnityEngine;

namespace Priterix.UI
{
    public interface IUIElementController
    {
        string GetName();
        UIElement GetUIElement();

        /* Invoked when the ui element became the one highlighted. */
        void Highlighted();
        void Dehighlighted();
        /* Invoked when the ui element is selected either by clicking submit button or clicking around. */
        void Selected();

        /* Returns true if this control is active and is participating in the UIController's GetNextElement() chain. */
        bool IsEnabled();
        void UIFocusUpdate();

        IMenu GetMenu();

        bool IsHighlighted();
    }
}
