/*
 * Sets up a SpriteRenderer's sprite, flips, colour, material, sorting and placement in a single
 * call. The two public methods choose the sorting strategy. The dynamic one enables the dynamic
 * order setter and fixes the sorting layer to "default"; the static one disables that setter and
 * hands a fixed render order to the static setter. Both share one private routine, so the
 * GameObject must carry the dynamic order setter in either case, and the static setter whenever
 * the static path is used.
 */
using UnityEngine;
using Priterix.RenderOrder;

namespace Priterix {
    [RequireComponent(typeof(SpriteRenderer))]
    public class SpriteObjectComponent : MonoBehaviour {
        #region non_public_methods

        private void InitializeSpriteObject(Sprite sprite,
            string sorting_layer_name,
            RenderOrderEnum render_order,
            bool is_dynamic,
            bool update_dynamic_render_order,
            Vector2 dynamic_render_order_offset,
            Color color,
            Transform parent_transform,
            Vector2 local_position,
            Quaternion rotation,
            bool set_local_rotation,
            bool flip_x,
            bool flip_y,
            Material material,
            bool use_discovery_texture) {

            SpriteRenderer sprite_renderer = base.GetComponent<SpriteRenderer>();

            // flipping.
            sprite_renderer.flipX = flip_x;
            sprite_renderer.flipY = flip_y;

            // setting sprite sorting.
            if(is_dynamic) {
                // Only the dynamic setter is touched here, so the static setter keeps whatever
                // order it already had.
                SpriteRendererDynamicOrderSetter order_setter = base.GetComponent<SpriteRendererDynamicOrderSetter>();
                order_setter.pUpdateSortingOrder = update_dynamic_render_order;
                order_setter.pPivotOffset = dynamic_render_order_offset;
                order_setter.enabled = true;
            }
            else {
                base.GetComponent<SpriteRendererDynamicOrderSetter>().enabled = false;
                SpriteRendererStaticOrderSetter order_setter = base.GetComponent<SpriteRendererStaticOrderSetter>();
                order_setter.pSpriteOrderEnum = render_order;
            }

            // setting visiual parameters.
            sprite_renderer.sprite = sprite;
            sprite_renderer.sortingLayerName = sorting_layer_name;
            sprite_renderer.color = color;
            sprite_renderer.material = material;

            // setting transform.
            base.transform.parent = parent_transform;
            base.transform.localPosition = local_position;
            // Local rotation is relative to the new parent, while world rotation ignores it.
            if(set_local_rotation) {
                base.transform.localRotation = rotation;
            }
            else {
                base.transform.rotation = rotation;
            }
        }
        #endregion

        #region public_methods

        public void InitializeWithDynamicRenderOrder(Sprite sprite,
            RenderOrderEnum render_order,
            bool update_dynamic_render_order,
            Vector2 dynamic_render_order_offset,
            Color color,
            Transform parent_transform,
            Vector2 local_position,
            Quaternion rotation,
            bool set_local_rotation,
            bool flip_x,
            bool flip_y,
            Material material,
            bool use_discovery_texture = false) {
            this.InitializeSpriteObject(sprite, "default", render_order, true, update_dynamic_render_order, dynamic_render_order_offset, color, parent_transform, local_position, rotation, set_local_rotation, flip_x, flip_y, material, use_discovery_texture);
        }

        public void InitializeWithStaticRenderOrder(Sprite sprite,
            string sorting_layer_name,
            RenderOrderEnum render_order,
            Color color,
            Transform parent_transform,
            Vector2 local_position,
            Quaternion rotation,
            bool set_local_rotation,
            bool flip_x,
            bool flip_y,
            Material material,
            bool use_discovery_texture = false) {
            // The dynamic-only arguments are passed as false and zero, since the static branch
            // never reads them.
            this.InitializeSpriteObject(sprite, sorting_layer_name, render_order, false, false, Vector2.zero, color, parent_transform, local_position, rotation, set_local_rotation, flip_x, flip_y, material, use_discovery_texture);
        }
        #endregion
    }
}
