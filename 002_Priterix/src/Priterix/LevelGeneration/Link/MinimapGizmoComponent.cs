/*
 * Thin wrapper around a minimap UI Image and its RectTransform. Both are looked up lazily and
 * cached. Setting a sprite also moves the rect pivot to the sprite's own pivot, so SetPosition
 * places the sprite's pivot point.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Priterix.LevelGeneration.Link
{
    public class MinimapGizmoComponent : MonoBehaviour
    {
        private Image image_;
        private RectTransform rect_transform_;

        public Image pImage
        {
            get
            {
                if (image_ == null)
                {
                    image_ = GetComponent<Image>();
                }
                return image_;
            }
        }

        public RectTransform pRectTransform
        {
            get
            {
                if (rect_transform_ == null)
                {
                    rect_transform_ = GetComponent<RectTransform>();
                    // The scale is reset to one only on the first access, so SetScale values set
                    // after that are kept.
                    rect_transform_.localScale = Vector3.one;
                }
                return rect_transform_;
            }
        }

        public void SetPosition(Vector2 position)
        {
            pRectTransform.anchoredPosition = position;
        }

        public void SetSprite(Sprite sprite)
        {
            Image image = pImage;
            RectTransform rect_transform = pRectTransform;
            image.sprite = sprite;
            image.SetNativeSize();
            Rect sprite_rect = sprite.rect;
            float width = sprite_rect.width;
            float height = sprite_rect.height;
            // Turns the sprite's pivot, given in pixels, into a fraction of its rect: pivot
            // (45,35) on a 100×80 rect gives (0.45,0.4375). A null sprite throws here.
            rect_transform.pivot = new Vector2(sprite.pivot.x/width, sprite.pivot.y/height);
        }

        public void SetColor(Color color)
        {
            pImage.color = color;
        }

        public void SetScale(float scale)
        {
            pRectTransform.localScale = Vector2.one * scale;
        }
    }
}
