#define ENABLE_LEFT_TOP_CORNER_RESIZER
#define ENABLE_RIGHT_TOP_CORNER_RESIZER
#define ENABLE_LEFT_BOTTOM_CORNER_RESIZER
#define ENABLE_RIGHT_BOTTOM_CORNER_RESIZER
#define ENABLE_LEFT_RESIZER
#define ENABLE_RIGHT_RESIZER
#define ENABLE_TOP_RESIZER
#define ENABLE_BOTTOM_RESIZER

using UnityEngine;

namespace Valrarel
{
    public class GUIObject
    {
        #region private_data
        private const float kResizeHandleSize = 10.0f;
        #region draggables
        private GUIDraggableComponent body_draggable_object_;

        private GUIDraggableComponent top_resize_handle_draggable_object_;
        private GUIDraggableComponent bottom_resize_handle_draggable_object_;
        private GUIDraggableComponent left_resize_handle_draggable_object_;
        private GUIDraggableComponent right_resize_handle_draggable_object_;

        private GUIDraggableComponent left_top_corner_resize_handle_draggable_object_;
        private GUIDraggableComponent left_bottom_corner_resize_handle_draggable_object_;
        private GUIDraggableComponent right_top_corner_resize_handle_draggable_object_;
        private GUIDraggableComponent right_bottom_corner_resize_handle_draggable_object_;
        #endregion draggables

        #region size_limits
        private float min_width_;
        private float min_height_;
        #endregion size_limits
        #endregion private_data

        #region public_API
        public GUIObject(Rect area_rectangle)
        {
            pMinHeight = 0;
            pMaxHeight = null;
            pMinWidth = 0;
            pMaxWidth = null;

            // body
            {
                body_draggable_object_ = new GUIDraggableComponent();
                body_draggable_object_.OnDragged += new GUIObjectAreaChangingDelegate(body_draggable_object__OnDragged);
                body_draggable_object_.OnDragFinished += new GUIObjectDragFinishDelegate(body_draggable_object__OnDragFinished);
            }

            // resize handles
            {
                // left
                {
                    left_resize_handle_draggable_object_ = new GUIDraggableComponent();
                    left_resize_handle_draggable_object_.OnDragged += new GUIObjectAreaChangingDelegate(left_resize_handle_draggable_object__OnDragged);
                }
                // right
                {
                    right_resize_handle_draggable_object_ = new GUIDraggableComponent();
                    right_resize_handle_draggable_object_.OnDragged += new GUIObjectAreaChangingDelegate(right_resize_handle_draggable_object__OnDragged);
                }
                // top
                {
                    top_resize_handle_draggable_object_ = new GUIDraggableComponent();
                    top_resize_handle_draggable_object_.OnDragged += new GUIObjectAreaChangingDelegate(top_resize_handle_draggable_object__OnDragged);
                }
                // bottom
                {
                    bottom_resize_handle_draggable_object_ = new GUIDraggableComponent();
                    bottom_resize_handle_draggable_object_.OnDragged += new GUIObjectAreaChangingDelegate(bottom_resize_handle_draggable_object__OnDragged);
                }
                // left-top
                {
                    left_top_corner_resize_handle_draggable_object_ = new GUIDraggableComponent();
                    left_top_corner_resize_handle_draggable_object_.OnDragged += new GUIObjectAreaChangingDelegate(left_top_corner_resize_handle_draggable_object__OnDragged);
                }
                // left-bottom
                {
                    left_bottom_corner_resize_handle_draggable_object_ = new GUIDraggableComponent();
                    left_bottom_corner_resize_handle_draggable_object_.OnDragged += new GUIObjectAreaChangingDelegate(left_bottom_corner_resize_handle_draggable_object__OnDragged);
                }
                // right-top
                {
                    right_top_corner_resize_handle_draggable_object_ = new GUIDraggableComponent();
                    right_top_corner_resize_handle_draggable_object_.OnDragged += new GUIObjectAreaChangingDelegate(right_top_corner_resize_handle_draggable_object__OnDragged);
                }
                // right-bottom
                {
                    right_bottom_corner_resize_handle_draggable_object_ = new GUIDraggableComponent();
                    right_bottom_corner_resize_handle_draggable_object_.OnDragged += new GUIObjectAreaChangingDelegate(right_bottom_corner_resize_handle_draggable_object__OnDragged);
                }
            }

            pArea = area_rectangle;
        }

        public event GUIObjectAreaChangingDelegate OnResize;
        public event GUIObjectAreaChangingDelegate OnDragged;
        public event GUIObjectDragFinishDelegate OnDragFinished;

        public bool pIsDragging { get { return body_draggable_object_.pIsDragging; } }
        public bool pIsResizing
        {
            get
            {
#if ENABLE_LEFT_RESIZER
                if (left_resize_handle_draggable_object_.pIsDragging) return true;
#endif //ENABLE_LEFT_RESIZER

#if ENABLE_RIGHT_RESIZER
                if (right_resize_handle_draggable_object_.pIsDragging) return true;
#endif //ENABLE_RIGHT_RESIZER

#if ENABLE_TOP_RESIZER
                if (top_resize_handle_draggable_object_.pIsDragging) return true;
#endif //ENABLE_TOP_RESIZER

#if ENABLE_BOTTOM_RESIZER
                if (bottom_resize_handle_draggable_object_.pIsDragging) return true;
#endif //ENABLE_BOTTOM_RESIZER

#if ENABLE_LEFT_TOP_CORNER_RESIZER
                if (left_top_corner_resize_handle_draggable_object_.pIsDragging) return true;
#endif //ENABLE_LEFT_TOP_CORNER_RESIZER

#if ENABLE_LEFT_BOTTOM_CORNER_RESIZER
                if (left_bottom_corner_resize_handle_draggable_object_.pIsDragging) return true;
#endif //ENABLE_LEFT_BOTTOM_CORNER_RESIZER

#if ENABLE_RIGHT_TOP_CORNER_RESIZER
                if (right_top_corner_resize_handle_draggable_object_.pIsDragging) return true;
#endif //ENABLE_RIGHT_TOP_CORNER_RESIZER

#if ENABLE_RIGHT_BOTTOM_CORNER_RESIZER
                if (right_bottom_corner_resize_handle_draggable_object_.pIsDragging) return true;
#endif //ENABLE_RIGHT_BOTTOM_CORNER_RESIZER

                return false;
            }
        }

        public float pMinWidth
        {
            get { return min_width_; }

            set { min_width_ = (value < 20) ? 20 : value; }
        }
        public float? pMaxWidth { get; set; }
        public float pMinHeight
        {
            get { return min_height_; }

            set { min_height_ = (value < 20) ? 20 : value; }
        }
        public float? pMaxHeight { get; set; }

        public Rect pArea
        {
            get { return body_draggable_object_.pArea; }
            set
            {
                if (pMaxWidth.HasValue)
                {
                    value.width = Mathf.Min(value.width, pMaxWidth.Value);
                }
                value.width = Mathf.Max(value.width, pMinWidth);

                if (pMaxHeight.HasValue)
                {
                    value.height = Mathf.Min(value.height, pMaxHeight.Value);
                }
                value.height = Mathf.Max(value.height, pMinHeight);

                float inner_width = value.width - 2 * kResizeHandleSize;
                float inner_height = value.height - 2 * kResizeHandleSize;

                body_draggable_object_.pArea = value;
                left_resize_handle_draggable_object_.pArea = new Rect(value.x, value.y + kResizeHandleSize, kResizeHandleSize, inner_height);
                right_resize_handle_draggable_object_.pArea = new Rect(value.x + kResizeHandleSize + inner_width, value.y + kResizeHandleSize, kResizeHandleSize, inner_height);
                top_resize_handle_draggable_object_.pArea = new Rect(value.x + kResizeHandleSize, value.y, inner_width, kResizeHandleSize);
                bottom_resize_handle_draggable_object_.pArea = new Rect(value.x + kResizeHandleSize, value.y + kResizeHandleSize + inner_height, inner_width, kResizeHandleSize);
                left_top_corner_resize_handle_draggable_object_.pArea = new Rect(value.x, value.y, kResizeHandleSize, kResizeHandleSize);
                left_bottom_corner_resize_handle_draggable_object_.pArea = new Rect(value.x, value.y + kResizeHandleSize + inner_height, kResizeHandleSize, kResizeHandleSize);
                right_top_corner_resize_handle_draggable_object_.pArea = new Rect(value.x + kResizeHandleSize + inner_width, value.y, kResizeHandleSize, kResizeHandleSize);
                right_bottom_corner_resize_handle_draggable_object_.pArea = new Rect(value.x + kResizeHandleSize + inner_width, value.y + kResizeHandleSize + inner_height, kResizeHandleSize, kResizeHandleSize);

                // set the 'not clickable' area
                bool have_nc_area = pTopMargin > 0 || pBottomMargin > 0 || pLeftMargin > 0 || pRightMargin > 0;
                body_draggable_object_.pHaveNotClickableArea = have_nc_area;
                if (have_nc_area)
                {
                    body_draggable_object_.pNotClickableArea = new Rect(
                        value.x + pLeftMargin,
                        value.y + pTopMargin,
                        value.width - pLeftMargin - pRightMargin,
                        value.height - pTopMargin - pBottomMargin
                    );
                }
            }
        }

        public object pDataHook { get { return body_draggable_object_.pDataHook; } set { body_draggable_object_.pDataHook = value; } }

        public float pTopMargin { get; set; }
        public float pBottomMargin { get; set; }
        public float pRightMargin { get; set; }
        public float pLeftMargin { get; set; }
        #endregion public_API

        #region event_handlers
        private Rect right_bottom_corner_resize_handle_draggable_object__OnDragged(object sender, Rect old_area, Rect new_area)
        {
            GUIDraggableComponent sender_draggable = (GUIDraggableComponent)sender;

            new_area.xMin = GetLimitedRight(new_area.xMin + sender_draggable.pArea.width) - sender_draggable.pArea.width; // >=minX, <=maxX
            new_area.yMin = GetLimitedBottom(new_area.yMin + sender_draggable.pArea.height) - sender_draggable.pArea.height; // >=minY, <=maxY

            Rect old_pArea = new Rect(pArea);

            Rect new_pArea = new Rect(
                pArea.xMin,
                pArea.yMin,
                (new_area.xMin - pArea.xMin) + sender_draggable.pArea.width,
                (new_area.yMin - pArea.yMin) + sender_draggable.pArea.height
            );

            if (OnResize != null)
            {
                new_pArea = OnResize(this, old_pArea, new_pArea);
            }

            pArea = new_pArea;
            return new_area;

        }

        private Rect right_top_corner_resize_handle_draggable_object__OnDragged(object sender, Rect old_area, Rect new_area)
        {
            GUIDraggableComponent sender_draggable = (GUIDraggableComponent)sender;

            new_area.xMin = GetLimitedRight(new_area.x + sender_draggable.pArea.width) - sender_draggable.pArea.width; // >=minX, <=maxX
            new_area.yMin = GetLimitedTop(new_area.yMin); // >=minY, <=maxY

            Rect old_pArea = new Rect(pArea);

            Rect new_pArea = new Rect(
                pArea.xMin,
                new_area.yMin,
                (new_area.xMin + sender_draggable.pArea.width) - pArea.x,
                (pArea.yMin + pArea.height) - new_area.yMin
            );

            if (OnResize != null)
            {
                new_pArea = OnResize(this, old_pArea, new_pArea);
            }

            pArea = new_pArea;
            return new_area;
        }

        private Rect left_bottom_corner_resize_handle_draggable_object__OnDragged(object sender, Rect old_area, Rect new_area)
        {
            GUIDraggableComponent sender_draggable = (GUIDraggableComponent)sender;

            new_area.xMin = GetLimitedLeft(new_area.xMin); // >=minX, <=maxX
            new_area.yMin = GetLimitedBottom(new_area.yMin + sender_draggable.pArea.height) - sender_draggable.pArea.height; // >=minY, <=maxY

            Rect old_pArea = new Rect(pArea);

            Rect new_pArea = new Rect(
                new_area.xMin,
                pArea.yMin,
                (pArea.xMin + pArea.width) - new_area.xMin,
                (new_area.yMin + pArea.height) - (pArea.yMax - sender_draggable.pArea.height)
            );

            if (OnResize != null)
            {
                new_pArea = OnResize(this, old_pArea, new_pArea);
            }

            pArea = new_pArea;
            return new_area;
        }

        private Rect left_top_corner_resize_handle_draggable_object__OnDragged(object sender, Rect old_area, Rect new_area)
        {
            new_area.xMin = GetLimitedLeft(new_area.xMin); // >=minX, <=maxX
            new_area.yMin = GetLimitedTop(new_area.yMin); // >=minY, <=maxY

            Rect old_pArea = new Rect(pArea);

            Rect new_pArea = new Rect(
                new_area.xMin,
                new_area.yMin,
                (pArea.xMin + pArea.width) - new_area.xMin,
                (pArea.yMin + pArea.height) - new_area.yMin
            );

            if (OnResize != null)
            {
                new_pArea = OnResize(this, old_pArea, new_pArea);
            }

            pArea = new_pArea;
            return new_area;
        }

        private Rect bottom_resize_handle_draggable_object__OnDragged(object sender, Rect old_area, Rect new_area)
        {
            GUIDraggableComponent sender_draggable = (GUIDraggableComponent)sender;

            new_area.x = sender_draggable.pArea.x; // == current
            new_area.y = GetLimitedBottom(new_area.y + sender_draggable.pArea.height) - sender_draggable.pArea.height; // >=minY, <=maxY

            Rect old_pArea = new Rect(pArea);

            Rect new_pArea = new Rect(
                pArea.xMin,
                pArea.yMin,
                pArea.width,
                pArea.height + new_area.yMin - (pArea.yMax - sender_draggable.pArea.height)
            );

            if (OnResize != null)
            {
                new_pArea = OnResize(this, old_pArea, new_pArea);
            }

            pArea = new_pArea;
            return new_area;
        }

        private Rect top_resize_handle_draggable_object__OnDragged(object sender, Rect old_area, Rect new_area)
        {
            GUIDraggableComponent sender_draggable = (GUIDraggableComponent)sender;

            new_area.xMin = sender_draggable.pArea.x; // == current
            new_area.yMin = GetLimitedTop(new_area.yMin); // >=minY, <=maxY

            Rect old_pArea = new Rect(pArea);

            Rect new_pArea = new Rect(
                pArea.xMin,
                new_area.yMin,
                pArea.width,
                pArea.height + pArea.yMin - new_area.yMin
            );

            if (OnResize != null)
            {
                new_pArea = OnResize(this, old_pArea, new_pArea);
            }

            pArea = new_pArea;
            return new_area;
        }

        private Rect right_resize_handle_draggable_object__OnDragged(object sender, Rect old_area, Rect new_area)
        {
            GUIDraggableComponent sender_draggable = (GUIDraggableComponent)sender;

            new_area.x = GetLimitedRight(new_area.x + sender_draggable.pArea.width) - sender_draggable.pArea.width; // >=minX, <=maxX
            new_area.y = sender_draggable.pArea.y; // == current

            Rect old_draggable_area = new Rect(pArea);

            Rect new_pArea = new Rect(
                pArea.x,
                pArea.y,
                pArea.width + new_area.xMin - (old_draggable_area.xMax - sender_draggable.pArea.width),
                pArea.height
            );

            if (OnResize != null)
            {
                new_pArea = OnResize(this, old_draggable_area, new_pArea);
            }

            pArea = new_pArea;
            return new_area;
        }

        private Rect left_resize_handle_draggable_object__OnDragged(object sender, Rect old_area, Rect new_area)
        {
            GUIDraggableComponent sender_draggable = (GUIDraggableComponent)sender;

            new_area.xMin = GetLimitedLeft(new_area.x); // >=minX, <=maxX
            new_area.yMin = sender_draggable.pArea.y; // == current

            Rect old_pArea = new Rect(pArea);

            Rect new_pArea = new Rect(
                new_area.xMin,
                pArea.y,
                pArea.width + old_pArea.xMin - new_area.xMin,
                pArea.height
            );

            if (OnResize != null)
            {
                new_pArea = OnResize(this, old_pArea, new_pArea);
            }

            pArea = new_pArea;
            return new_area;
        }

        private Rect body_draggable_object__OnDragged(object sender, Rect old_area, Rect new_area)
        {
            Rect result_rect = new_area;

            if (OnDragged != null)
            {
                result_rect = OnDragged(this, old_area, result_rect);
            }
            pArea = result_rect;
            return result_rect;
        }

        private void body_draggable_object__OnDragFinished(object sender, Rect new_area, Vector2 mouse_position)
        {
            if (OnDragFinished != null)
            {
                OnDragFinished(this, new_area, mouse_position);
            }
        }
        #endregion event_handlers

        #region gui
        public void OnGUI(GUIManager gui_manager)
        {
#if ENABLE_LEFT_RESIZER
            left_resize_handle_draggable_object_.OnGUI(gui_manager);
#endif //ENABLE_LEFT_RESIZER

#if ENABLE_RIGHT_RESIZER
            right_resize_handle_draggable_object_.OnGUI(gui_manager);
#endif //ENABLE_RIGHT_RESIZER

#if ENABLE_TOP_RESIZER
            top_resize_handle_draggable_object_.OnGUI(gui_manager);
#endif //ENABLE_TOP_RESIZER

#if ENABLE_BOTTOM_RESIZER
            bottom_resize_handle_draggable_object_.OnGUI(gui_manager);
#endif //ENABLE_BOTTOM_RESIZER

#if ENABLE_LEFT_TOP_CORNER_RESIZER
            left_top_corner_resize_handle_draggable_object_.OnGUI(gui_manager);
#endif //ENABLE_LEFT_TOP_CORNER_RESIZER

#if ENABLE_LEFT_BOTTOM_CORNER_RESIZER
            left_bottom_corner_resize_handle_draggable_object_.OnGUI(gui_manager);
#endif //ENABLE_LEFT_BOTTOM_CORNER_RESIZER

#if ENABLE_RIGHT_TOP_CORNER_RESIZER
            right_top_corner_resize_handle_draggable_object_.OnGUI(gui_manager);
#endif //ENABLE_RIGHT_TOP_CORNER_RESIZER

#if ENABLE_RIGHT_BOTTOM_CORNER_RESIZER
            right_bottom_corner_resize_handle_draggable_object_.OnGUI(gui_manager);
#endif //ENABLE_RIGHT_BOTTOM_CORNER_RESIZER

            body_draggable_object_.OnGUI(gui_manager);
        }

        /// <summary>
        /// To ensure the current size of this component is in the size ranges.
        /// </summary>
        public void CheckLimitations()
        {
            float new_width = pArea.width;
            float new_height = pArea.height;

            new_width = Mathf.Max(pMinWidth, new_width);
            if (pMaxWidth.HasValue)
            {
                new_width = Mathf.Min(pMaxWidth.Value, new_width);
            }

            new_height = Mathf.Max(pMinHeight, new_height);
            if (pMaxHeight.HasValue)
            {
                new_height = Mathf.Min(pMaxHeight.Value, new_height);
            }

            pArea = new Rect(pArea.xMin, pArea.yMin, new_width, new_height);
        }
        #endregion gui

        #region private_methods

        /// <summary>
        /// Returns >= minX, <= maxX
        /// </summary>
        /// <param name="left"></param>
        /// <returns></returns>
        private float GetLimitedLeft(float left)
        {
            if (pMaxWidth.HasValue)
            {
                float current_left_limit = pArea.xMax - pMaxWidth.Value;
                left = Mathf.Max(current_left_limit, left);
            }

            float current_right_limit = pArea.xMax - pMinWidth;
            left = Mathf.Min(current_right_limit, left);
            return left;
        }

        /// <summary>
        /// Returns >= minX, <= maxX
        /// </summary>
        /// <param name="right"></param>
        /// <returns></returns>
        private float GetLimitedRight(float right)
        {
            if (pMaxWidth.HasValue)
            {
                float current_right_limit = pArea.xMin + pMaxWidth.Value;
                right = Mathf.Min(current_right_limit, right);
            }

            float current_left_limit = pArea.xMin + pMinWidth;
            right = Mathf.Max(current_left_limit, right);
            return right;
        }

        /// <summary>
        /// Returns >= minY, <= maxY
        /// </summary>
        /// <param name="top"></param>
        /// <returns></returns>
        private float GetLimitedTop(float top)
        {
            if (pMaxHeight.HasValue)
            {
                float current_top_limit = pArea.yMax - pMaxHeight.Value;
                top = Mathf.Max(current_top_limit, top);
            }

            float current_bottom_limit = pArea.yMax - pMinHeight;
            top = Mathf.Min(current_bottom_limit, top);
            return top;
        }

        /// <summary>
        /// Returns >= minY, <= maxY
        /// </summary>
        /// <param name="bottom"></param>
        /// <returns></returns>
        private float GetLimitedBottom(float bottom)
        {
            if (pMaxHeight.HasValue)
            {
                float current_bottom_limit = pArea.yMin + pMaxHeight.Value;
                bottom = Mathf.Min(current_bottom_limit, bottom);
            }

            float current_top_limit = pArea.yMin + pMinHeight;
            bottom = Mathf.Max(current_top_limit, bottom);
            return bottom;
        }
        #endregion private_methods
    }
}
