/*
 * Callbacks for dragging interface objects: mouse actions, area changes, drag end and drop.
 */
using UnityEngine;

namespace Valrarel
{
    public delegate void GUIMouseActionDelegate(object sender, Vector2 mouse_position);
    /// <summary>
    /// The only one that returns a value: the handler gets the old and new areas and returns a
    /// Rect.
    /// </summary>
    public delegate Rect GUIObjectAreaChangingDelegate(object sender, Rect old_area, Rect new_area);
    public delegate void GUIObjectDragFinishDelegate(object sender, Rect new_area, Vector2 mouse_position);
    public delegate void GUIObjectDropDelegate(GUIDraggableComponent dragging_component);
}
