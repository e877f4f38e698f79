/*
 * Coordinates one drag at a time between GUIDraggableComponent instances and drop areas within a
 * GUI pass. A component registers through StartDragging, and each DropArea call checks a left
 * mouse-up against its rectangle, ends the drag and runs its drop action. BeforeGUI clears a drag
 * marked by FinishDragging. AfterGUI calls DropArea over an unbounded rectangle with an empty
 * action, so a release outside every drop area still finishes the drag.
 */
using UnityEngine;
using System;

namespace Valrarel
{
    public class GUIManager
    {
        // ------------------------------------------------------------------------------------------
        #region Construction
        public GUIManager()
        {
            // Starts at the GUI origin, so after conversion it holds any screen point with
            // non-negative coordinates.
            infinitly_big_rect_ = new Rect(0.0f, 0.0f, float.MaxValue, float.MaxValue);
        }
        #endregion // Construction



        // ------------------------------------------------------------------------------------------
        #region public api
        public void StartDragging(GUIDraggableComponent dragging_component)
        {
            last_dragging_component_ = dragging_component;
            is_drag_started_ = true;
        }

        public void FinishDragging()
        {
            // Only marks the drag; the state is cleared at the next BeforeGUI call.
            is_drag_finishing_ = true;
        }
        #endregion // public api



        // ------------------------------------------------------------------------------------------
        #region Implementation

        public void DropArea(Rect gui_droppable_area,GUIObjectDropDelegate drop_action)
        {
            if (is_drag_started_ == false)
                return;

            // rawType still reads MouseUp after the event was used, so areas checked later in the
            // pass also see the release.
            if (Event.current.rawType == EventType.MouseUp && Event.current.button == 0)
            {
                // The area and the mouse are both converted to screen coordinates, so rectangles
                // from different GUI groups are compared in one space.
                var screen_topleft = GUIUtility.GUIToScreenPoint(new Vector2(gui_droppable_area.x, gui_droppable_area.y));
                var screen_area = new Rect(screen_topleft.x, screen_topleft.y, gui_droppable_area.width, gui_droppable_area.height);
                var screen_mouse_pos = GUIUtility.GUIToScreenPoint( Event.current.mousePosition );

                if (screen_area.Contains(screen_mouse_pos) == true)
                {
                    last_dragging_component_.DragFinished();
                    drop_action(last_dragging_component_);

                    // The drag is forgotten only when the event is no longer a plain MouseUp, for
                    // example after drop_action used it. Otherwise later DropArea calls in the
                    // same pass, including AfterGUI, can still match.
                    if (Event.current.type != EventType.MouseUp)
                    {
                        is_drag_started_ = false;
                        last_dragging_component_ = null;
                    }
                }
            }
        }

        public void BeforeGUI()
        {
            if (is_drag_finishing_ == true)
            {
                is_drag_started_ = false;
                last_dragging_component_ = null;
                is_drag_finishing_ = false;
            }
        }

        public void AfterGUI()
        {
            // Handling click outside
            DropArea(infinitly_big_rect_, empty_drop_action);
        }
        #endregion // Implementation



        // State
        bool is_drag_started_;
        GUIDraggableComponent last_dragging_component_;
        bool is_drag_finishing_;
        Rect infinitly_big_rect_;



        // ------------------------------------------------------------------------------------------
        #region Reçievers
        void empty_drop_action(GUIDraggableComponent draggable_component)
        {
        }
        #endregion // Reçievers
    }
}
