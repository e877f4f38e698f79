/*
 * A key pickup. When a collider with a KeyContainerComponent enters its trigger, it adds its
 * KeyAsset to that container and releases its own object back to the object pool. InitializeKey
 * sets the asset and shows the asset's key sprite.
 */
using UnityEngine;
using Valrarel.Events;
using Valrarel.Pool;

namespace Priterix.LevelGeneration.KeyMaker
{
    [RequireComponent(typeof(SpriteRenderer))]
    public class KeyComponent : MonoBehaviour
    {
        //-------------------------------------------------------------------
        // Data Members

        [SerializeField]
        private KeyAsset key_;
        //-------------------------------------------------------------------
        // Methods

        public void InitializeKey(KeyAsset key)
        {
            key_ = key;

            SpriteRenderer sprite_renderer = GetComponent<SpriteRenderer>();
            sprite_renderer.sprite = key.pKeySprite;
        }

        public void TriggerOnEnter_EventHandler(object sender, object parameter)
        {
            // The parameter is taken as the entering Collider2D. Colliders without a key container
            // are ignored, and the key stays in place.
            var key_container = (parameter as Collider2D).GetComponent<KeyContainerComponent>();
            if (key_container != null)
            {
                key_container.AddKey(key_);
                ObjectPool.sSingleton.ReleaseInstance(gameObject, false);
            }
        }
        //-------------------------------------------------------------------

    }
}
