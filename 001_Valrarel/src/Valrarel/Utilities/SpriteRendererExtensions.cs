/*
 * Extension methods that change only the alpha of a SpriteRenderer's or a UI Image's color.
 */
namespace Valrarel.Utilities
{
    using UnityEngine;
    using UnityEngine.UI;

    public static class SpriteRendererExtensions
    {
        public static void SetAlpha(this SpriteRenderer sprite_renderer, float alpha)
        {
            // Color is a struct, so the property returns a copy. It has to be edited and then
            // assigned back.
            Color color = sprite_renderer.color;
            color.a =alpha;
            sprite_renderer.color = color;
        }

        public static void SetAlpha(this Image image, float alpha)
        {
            Color color = image.color;
            color.a =alpha;
            image.color = color;
        }
    }
}
