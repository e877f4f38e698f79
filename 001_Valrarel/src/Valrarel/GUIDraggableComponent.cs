/*
 * Immediate-mode helper that lets a rectangle be dragged with the left mouse button. OnGUI must be
 * called on each GUI event. It tracks hover against area_ minus an optional excluded rectangle and
 * raises enter and exit events. A left press inside starts a drag and registers the component with
 * the GUIManager, and while dragging the area follows the mouse. GUIManager.DropArea ends the drag
 * by calling DragFinished on mouse up.
 */
using System;

using UnityEngine;

namespace Valrarel
{
    public class GUIDraggableComponent
    {
        // State
        Vector2 drag_start_position_;
        /// <summary>
        /// Hover state from the previous OnGUI call. Comparing it with the new state raises enter
        /// or exit at most once per crossing.
        /// </summary>
        bool is_mouse_in_;
        Rect area_;
        Rect not_clickable_area_;


        // ------------------------------------------------------------------------------------------
        #region Construction
        public GUIDraggableComponent(Rect area)
            : this()
        {
            pArea = area;
        }

        public GUIDraggableComponent()
        {
        }
        #endregion // Construction



        // ------------------------------------------------------------------------------------------
        #region Broadcasting
        public event GUIObjectAreaChangingDelegate OnDragged;
        public event GUIObjectDragFinishDelegate OnDragFinished;
        public event GUIMouseActionDelegate OnMouseEnter;
        public event GUIMouseActionDelegate OnMouseExit;
        #endregion // Broadcasting



        // ------------------------------------------------------------------------------------------
        #region Properties
        public object pDataHook { get; set; }

        public bool pIsDragging { get; private set; }

        public Rect pArea
        {
            get { return area_; }
            set { area_ = value; }
        }

        public Vector2 pPosition
        {
            get { return new Vector2(area_.x, area_.y); }
            set { area_.x = value.x; area_.y = value.y; }
        }

        public Rect pNotClickableArea
        {
            get { return not_clickable_area_; }
            set { not_clickable_area_ = value; }
        }

        /// <summary>
        /// Gates not_clickable_area_; when false, the exclusion rectangle is ignored.
        /// </summary>
        public bool pHaveNotClickableArea { get; set; }
        #endregion // Properties



        // ------------------------------------------------------------------------------------------
        #region Public Functions
        public void DragFinished()
        {
            // OnDragFinished fires only for an active drag and reads Event.current, while the
            // dragging flag is cleared either way.
            if (pIsDragging == true && OnDragFinished != null)
            {
                OnDragFinished(this, area_, Event.current.mousePosition);
            }
            pIsDragging = false;
        }
        #endregion // Public Functions



        // ------------------------------------------------------------------------------------------
        #region GUI
        public void OnGUI(GUIManager gui_manager)
        {
            var mouse_pos = Event.current.mousePosition;
            var is_mouse_in = area_.Contains(mouse_pos);

            // A mouse over the excluded rectangle counts as outside, so it cannot start a drag and
            // it raises exit.
            if (is_mouse_in
                && pHaveNotClickableArea == true
                && not_clickable_area_.Contains(mouse_pos) == true)
            {
                is_mouse_in = false;
            }

            // Enter, Exit events
            if (is_mouse_in == true
                && is_mouse_in_ == false
                && OnMouseEnter != null)
            {
                OnMouseEnter(this, Event.current.mousePosition);
            }
            else if (is_mouse_in == false
                && is_mouse_in_ == true
                && OnMouseExit != null)
            {
                OnMouseExit(this, Event.current.mousePosition);
            }

            // Handling current state
            is_mouse_in_ = is_mouse_in;


            // Mouse down check (left button)
            if (Event.current.type == EventType.MouseDown
                && is_mouse_in_ == true
                && Event.current.button == 0)
            {
                pIsDragging = true;
                // Offset of the mouse from the area's top-left corner. An area at (100, 50)
                // pressed at (110, 60) gives (10, 10).
                drag_start_position_ = Event.current.mousePosition - new Vector2(area_.x, area_.y);
                // Consumes the press so controls handled after this one do not react to it as
                // well.
                Event.current.Use();
                gui_manager.StartDragging(this); // Register with IM
            }

            if (pIsDragging == true)
            {
                // Keeps the grab offset: with offset (10, 10) and the mouse at (130, 90), the new
                // area starts at (120, 80) with the old size.
                var new_area = new Rect(
                    Event.current.mousePosition.x - drag_start_position_.x,
                    Event.current.mousePosition.y - drag_start_position_.y,
                    area_.width, area_.height);
                // External functions, can move widget
                if (OnDragged != null)
                {
                    new_area = OnDragged(this, area_, new_area);
                }
                // Only the position of the OnDragged result is used; its width and height are
                // ignored.
                area_.x = new_area.x;
                area_.y = new_area.y;
                // Recomputed after OnDragged, so a position changed by the handler becomes the
                // reference for the next event.
                drag_start_position_ = Event.current.mousePosition - new Vector2(area_.x, area_.y);
            }
        }
        #endregion // GUI
    }
}
