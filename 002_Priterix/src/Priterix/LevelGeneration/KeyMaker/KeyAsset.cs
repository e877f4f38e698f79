/*
 * Prefab handle for a key. It holds two sprites, one for the key pickup and one for a lock that
 * needs this key. Cloning also binds the clone's KeyComponent to this asset, so the pickup knows
 * which key it grants.
 */
using UnityEngine;
using Valrarel.Handle;

namespace Priterix.LevelGeneration.KeyMaker
{
    public class KeyAsset : PrefabHandle
    {
        //-------------------------------------------------------------------
        // Serializable Data Members

        [SerializeField]
        private Sprite key_sprite_;

        [SerializeField]
        private Sprite lock_sprite_;

        //-------------------------------------------------------------------
        // Properties
        public Sprite pKeySprite
        {
            get { return key_sprite_; }
        }

        public Sprite pLockSprite
        {
            get { return lock_sprite_; }
        }
        //-------------------------------------------------------------------

        // Methods

        public override GameObject ForceClonePrefab()
        {
            var gameobject = base.ForceClonePrefab();
            
            if (gameobject != null)
            {
                // The prefab must carry a KeyComponent. A null clone skips the binding and is
                // returned as null.
                gameobject.GetComponent<KeyComponent>().InitializeKey(this);
            }

            return gameobject;
        }
        //-------------------------------------------------------------------

    }
}
