/*
 * Makes a child SpriteRenderer mirror a source renderer's sprite, sorting, flipping and enabled
 * state right before it is drawn. It also pins its own local transform to its parent, in the
 * editor as well as at runtime.
 */
using UnityEngine;

namespace Priterix.MaterialsAndShaders
{
    [ExecuteInEditMode]
    public class SpriteRendererMaster : MonoBehaviour
    {

        [SerializeField]
        SpriteRenderer sprite_renderer_;


        [SerializeField]
        SpriteRenderer source_sprite_renderer_;

        public SpriteRenderer pSpriteRenderer
        {
            get { return sprite_renderer_; }
            set { sprite_renderer_ = value; }
        }
        public SpriteRenderer pSourceSpriteRenderer
        {
            get { return source_sprite_renderer_; }
            set { source_sprite_renderer_ = value; }
        }

        /// <summary>
        /// Unity calls this just before a camera renders the object, so the copy is current for
        /// each frame that draws it. Both renderers must be assigned.
        /// </summary>
        public void OnWillRenderObject()
        {
            sprite_renderer_.sprite = source_sprite_renderer_.sprite;
            sprite_renderer_.sortingOrder = source_sprite_renderer_.sortingOrder;
            sprite_renderer_.sortingLayerID = source_sprite_renderer_.sortingLayerID;
            sprite_renderer_.flipX = source_sprite_renderer_.flipX;
            sprite_renderer_.flipY = source_sprite_renderer_.flipY;
            sprite_renderer_.enabled = source_sprite_renderer_.enabled;

            //make sure that all transformations are eliminated
            transform.localRotation = Quaternion.identity;
            // Vector2.zero widens to a zero Vector3, so local z is reset as well.
            transform.localPosition = Vector2.zero;
        }
    }
}
