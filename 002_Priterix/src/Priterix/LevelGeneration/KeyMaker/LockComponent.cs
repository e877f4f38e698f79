/*
 * A lock that opens when a key container enters its trigger, either by taking the matching key or
 * freely when no key is set. Lock sets the key and room ID, raises the on-locked event and shows
 * the key's lock sprite. Unlock clears the flag, raises the on-unlocked event and hides the
 * sprite.
 */
using UnityEngine;
using Valrarel.Events;
using Priterix.GameManager;

namespace Priterix.LevelGeneration.KeyMaker
{
    //-------------------------------------------------------------------
    public class LockComponent : MonoBehaviour
    {
        //-------------------------------------------------------------------
        // Data Members
        [SerializeField]
        private KeyAsset key_;

        [SerializeField]
        private bool is_locked_;

        [SerializeField]
        private SpriteRenderer sprite_renderer_;

        private int tile_container_id_;

        [SerializeField]
        [ValrarelEvent(typeof(LockComponent), "sender")]
        private ValrarelEvent m_onLocked;
        [SerializeField]
        [ValrarelEvent(typeof(LockComponent), "sender")]
        private ValrarelEvent on_unlocked_;
        //-------------------------------------------------------------------
        // Constructor

        public LockComponent()
        {
            // Defaults for a new component: locked, with room ID -1.
            is_locked_ = true;
            tile_container_id_ = -1;
        }
        //-------------------------------------------------------------------
        // Methods

        public void CheckKey(KeyContainerComponent key_container)
        {
            // An unlocked lock ignores further checks, so no second key is taken.
            if (is_locked_)
            {
                // A lock with no key opens for any container without removing anything from it.
                if (key_ == null)
                {
                    Unlock();
                }
                else if (key_container.GetKey(key_))
                {
                    // GetKey removes the key only when it finds it, so a container without the key
                    // leaves the lock closed and loses nothing.
                    Unlock();
                }
            }
        }

        public void Lock(KeyAsset key, int tile_container_id)
        {
            key_ = key;
            is_locked_ = true;
            tile_container_id_ = tile_container_id;

            // The event fires before the sprite is updated, and it fires even when the lock was
            // already locked.
            m_onLocked.InvokeEvent(this, this);

            if (sprite_renderer_ != null)
            {
                if (key == null)
                {
                    sprite_renderer_.enabled = false;
                    sprite_renderer_.sprite = null;
                }
                else
                {
                    sprite_renderer_.enabled = true;
                    sprite_renderer_.sprite = key.pLockSprite;
                }
            }

        }

        private void Unlock()
        {
            is_locked_ = false;
            on_unlocked_.InvokeEvent(this, this);

            if (sprite_renderer_ != null)
            {
                sprite_renderer_.enabled = false;
            }
        }
        //-------------------------------------------------------------------
        // Event Callbacks
        public void TriggerOnEnter_EventHandler(object sender, object parameter)
        {
            // Only colliders whose object has a KeyContainerComponent can try the lock.
            var key_container = (parameter as Collider2D).GetComponent<KeyContainerComponent>();
            if (key_container != null)
            {
                CheckKey(key_container);
            }
        }
        //-------------------------------------------------------------------

    }
}
