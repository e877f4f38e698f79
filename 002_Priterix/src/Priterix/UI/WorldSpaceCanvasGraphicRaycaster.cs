/*
 * Finds the UI graphics on the world-space canvas under the pointer for the EventSystem, using the
 * main camera eye and the render output viewport rather than raw screen pixels. Raycast converts
 * the pointer to a viewport point and rejects it outside the 0..1 range. It then collects hit
 * graphics through the static helper, sorted front to back, and filters out back-facing graphics
 * and those behind the camera. The remaining graphics are appended with their plane distance.
 * Nothing is reported while the mouse cursor is hidden.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Serialization;
using UnityEngine.UI;
using Priterix.CameraManager;

namespace Priterix.UI
{
    /// <summary>
    /// A Graphic raycaster that does raycasts against the Canvas.
    /// </summary>
    [RequireComponent(typeof(Canvas))]
    public class WorldSpaceCanvasGraphicRaycaster : BaseRaycaster
    {
        [SerializeField]
        private Canvas canvas_;

        public WorldSpaceCanvasGraphicRaycaster()
        { }

        /// <summary>
        /// Scratch list shared by all instances; the helper clears it after each use, so it stays
        /// empty between calls.
        /// </summary>
        [NonSerialized]
        static readonly List<Graphic> s_SortedGraphics = new List<Graphic>();
        public override int sortOrderPriority
        {
            get
            {
                // We need to return the sorting order here as distance will all be 0 for overlay.
                if (canvas_.renderMode == RenderMode.ScreenSpaceOverlay)
                    return canvas_.sortingOrder;

                // Other render modes defer to the base priority.
                return base.sortOrderPriority;
            }
        }

        public override int renderOrderPriority
        {
            get
            {
                // We need to return the sorting order here as distance will all be 0 for overlay.
                if (canvas_.renderMode == RenderMode.ScreenSpaceOverlay)
                    return canvas_.renderOrder;

                return base.renderOrderPriority;
            }
        }

        [FormerlySerializedAs("ignoreReversedGraphics")]
        [SerializeField]
        private bool m_IgnoreReversedGraphics = true;
        public bool ignoreReversedGraphics { get { return m_IgnoreReversedGraphics; } set { m_IgnoreReversedGraphics = value; } }

        /// <summary>
        /// Reused across calls and cleared at the start of each Raycast.
        /// </summary>
        [NonSerialized] private List<Graphic> m_RaycastResults = new List<Graphic>();

        public override void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList)
        {
            if (!MouseCursor.sSingleton.pIsVisible)
                return;

            if (canvas_ == null) return;

            // The pointer is mapped into the render output viewport; a point outside 0..1 on
            // either axis, such as an x of 1.2, hits nothing.
            Vector2 lViewportPosition = RenderOutputManager.sSingleton.ScreenToViewport(eventData.position);

            if (lViewportPosition.x < 0.0f || lViewportPosition.x > 1.0f || lViewportPosition.y < 0.0f || lViewportPosition.y > 1.0f) return;

            float hitDistance = float.MaxValue;

            // The ray, used only for the distance test below, starts at the main camera eye and
            // passes through that viewport point.
            Ray ray = eventCamera.ViewportPointToRay(lViewportPosition);

            m_RaycastResults.Clear();
            // The viewport point is turned back into the event camera's pixel coordinates, e.g.
            // (0.5, 0.5) on a 1920x1080 camera target gives (960, 540), which is what the
            // rectangle and graphic tests take.
            Raycast(canvas_, eventCamera, eventCamera.ViewportToScreenPoint(RenderOutputManager.sSingleton.ScreenToViewport(eventData.position)), m_RaycastResults);

            for (int index = 0; index < m_RaycastResults.Count; index++)
            {
                var go = m_RaycastResults[index].gameObject;
                bool appendGraphic = true;

                // A graphic is kept only when its forward axis points the same way as the camera's
                // (dot product above zero); one turned 180 degrees is dropped.
                if (ignoreReversedGraphics)
                {
                    if (eventCamera == null)
                    {
                        // If we dont have a camera we know that we should always be facing forward
                        var dir = go.transform.rotation * Vector3.forward;
                        appendGraphic = Vector3.Dot(Vector3.forward, dir) > 0;
                    }
                    else
                    {
                        // If we have a camera compare the direction against the cameras forward.
                        var cameraFoward = eventCamera.transform.rotation * Vector3.forward;
                        var dir = go.transform.rotation * Vector3.forward;
                        appendGraphic = Vector3.Dot(cameraFoward, dir) > 0;
                    }
                }

                if (appendGraphic)
                {
                    float distance = 0;

                    if (eventCamera != null && canvas_.renderMode != RenderMode.ScreenSpaceOverlay)
                    {
                        var trans = go.transform;
                        var transForward = trans.forward;
                        // Distance along the ray to the graphic's plane: for a graphic at (0,0,10)
                        // facing (0,0,1) and a ray from the origin along (0,0,1), it is 10 / 1 =
                        // 10; a negative value means the plane lies behind the camera.
                        distance = (Vector3.Dot(transForward, trans.position - ray.origin) / Vector3.Dot(transForward, ray.direction));

                        // Check to see if the go is behind the camera.
                        if (distance < 0)
                            continue;
                    }

                    if (distance >= hitDistance)
                        continue;
                    
                    var castResult = new RaycastResult
                    {
                        gameObject = go,
                        module = this,
                        distance = distance,
                        screenPosition = eventData.position,
                        index = resultAppendList.Count,
                        depth = m_RaycastResults[index].depth,
                        sortingLayer = canvas_.sortingLayerID,
                        sortingOrder = canvas_.sortingOrder
                    };

                    resultAppendList.Add(castResult);
                }
            }
        }

        /// <summary>
        /// Always the main camera eye, whatever camera the canvas itself names.
        /// </summary>
        public override Camera eventCamera
        {
            get { return CameraManagerComponent.sSingleton.pMainCameraEye; }
        }

        /// <summary>
        /// Collects drawn, raycast-target graphics whose rectangle contains the point and whose own
        /// Raycast accepts it, then appends them to results in descending depth so the top-most
        /// graphic comes first.
        /// </summary>
        private static void Raycast(Canvas canvas, Camera eventCamera, Vector2 pointerPosition, List<Graphic> results)
        {
            IList<Graphic> foundGraphics = GraphicRegistry.GetGraphicsForCanvas(canvas);
            for (int i = 0; i < foundGraphics.Count; ++i)
            {
                Graphic graphic = foundGraphics[i];

                // -1 means it hasn't been processed by the canvas, which means it isn't actually drawn
                if (graphic.depth == -1 || !graphic.raycastTarget)
                    continue;

                if (!RectTransformUtility.RectangleContainsScreenPoint(graphic.rectTransform, pointerPosition, eventCamera))
                    continue;

                if (graphic.Raycast(pointerPosition, eventCamera))
                {
                    s_SortedGraphics.Add(graphic);
                }
            }

            // Comparing g2 to g1 gives descending order, e.g. depths 3, 7, 5 become 7, 5, 3.
            s_SortedGraphics.Sort((g1, g2) => g2.depth.CompareTo(g1.depth));
            for (int i = 0; i < s_SortedGraphics.Count; ++i)
                results.Add(s_SortedGraphics[i]);

            // Clearing leaves the shared list empty for the next call.
            s_SortedGraphics.Clear();
        }
    }
}
