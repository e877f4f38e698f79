/*
 * A selectable place on the map that stores a click action and runs it when the UI reports the
 * place as selected. It returns no UI element or menu, always reports itself enabled, and never
 * reports itself highlighted. UpdateArea rebuilds a rectangle of the serialized width and height,
 * centred on the transform's x and y.
 */
using UnityEngine;
using Priterix.UI;

namespace Priterix.Morta
{
    public class MortaPlaceComponent : MonoBehaviour, IUIElementController
    {
        public MortaPlacesEnum pMortaPlaceEnum => morta_place_enum_;

        [SerializeField]
        MortaPlacesEnum morta_place_enum_;

        [SerializeField]
        private float width_;
        [SerializeField]
        private float height_;

        Rect area_;

        System.Action on_clicked_;

        public void InitializeOnClicked(System.Action on_clicked)
        {
            on_clicked_ = on_clicked;
        }

        #region IUIElementController
        public string GetName() => gameObject.name;

        public void Highlighted()
        {
        }

        public void Dehighlighted()
        {
        }

        public void Selected()
        {
            // The null-conditional call means that selecting before InitializeOnClicked does
            // nothing.
            on_clicked_?.Invoke();
        }

        public bool IsEnabled() => true;

        public UIElement GetUIElement()
        {
            return null;
        }

        public void UIFocusUpdate()
        {
        }

        public IMenu GetMenu()
        {
            return null;
        }

        public bool IsHighlighted()
        {
            return false;
        }
        #endregion

        void UpdateArea()
        {
            Vector3 position = transform.position;
            // Rect x,y is the minimum corner. For example, position (10, 4) with width 2 and
            // height 6 gives x 9 and y 1.
            area_.x = position.x - (width_/2.0f);
            area_.y = position.y - (height_ / 2.0f);
            area_.width = width_;
            area_.height = height_;
        }

        #region DEBUG
        void OnDrawGizmos()
        {

        }
        #endregion
    }
}
