/*
 * Draws a world-space clickable area and forwards its pointer events to the controller set by
 * InitializeUI. Every frame it resizes the rect to the controller's size when update_size_ is set,
 * and sets the image alpha to hover_opacity_ or normal_opacity_ according to the controller's
 * highlight state. InitializeUI therefore has to run before the first Update.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Priterix.UI;

namespace Priterix.UI
{
    public class WorldSpaceClickableAreaUIComponent : MonoBehaviour
    {
        private IWorldSpaceClickableAreaUIController controller_;
        RectTransform rect_transform_;

        [SerializeField] Image image_;
        [SerializeField] float hover_opacity_;
        [SerializeField] float normal_opacity_;
        [SerializeField] bool update_size_ = true;

        public void MouseEnterEventHandler()
        {
            this.controller_.GetUIElementController().Highlighted();
        }

        public void MouseExitEventHandler()
        {
            this.controller_.GetUIElementController().Dehighlighted();
        }

        public void MouseClickEventHandler()
        {
            this.controller_.Click();
        }

        public void InitializeUI(IWorldSpaceClickableAreaUIController controller)
        {
            this.controller_ = controller;
        }

        #region MonoBehaviour
        void OnDisable()
        {
            // The check covers a disable that happens before InitializeUI has set a controller.
            if (this.controller_ != null)
            {
                this.controller_.GetUIElementController().Dehighlighted();
            }
        }

        private void UpdateBorderPositions()
        {
            if (this.update_size_)
            {
                Vector2 size = this.controller_.GetSize();
                this.rect_transform_.sizeDelta = size;
            }
            // Only the alpha channel is changed; the image keeps its colour.
            Color c = this.image_.color;
            c.a = this.controller_.GetUIElementController().IsHighlighted() ? this.hover_opacity_ : this.normal_opacity_;
            this.image_.color = c;
        }

        // Use this for initialization
        void Awake()
        {
            this.rect_transform_ = this.transform as RectTransform;
        }

        // Update is called once per frame
        void Update()
        {
            this.UpdateBorderPositions();
        }
        #endregion
    }
}
