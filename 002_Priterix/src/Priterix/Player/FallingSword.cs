using UnityEngine;
using Priterix.Effect;
using Priterix.Weapon;

namespace Priterix.Player
{
    /// <summary>
    /// Provides implementation related to the falling sword effect
    /// </summary>
    public class FallingSword : MonoBehaviour
    {
        // Weapon component
        public CircleWeaponComponent weapon;

        // owner of the effect
        private PlayerBase mOwner;

        // The effect adapter
        EffectAdapterDelegate adapter_;
        /// <summary>
        /// The radius of the falling sword's damage effect
        /// </summary>
        private float mRadius;



        #region Public Methods
        /// <summary>
        /// Initialize the falling sword
        /// </summary>
        /// <param name="player"></param>
        /// <param name="position">Position of the fall sword</param>
        /// <param name="radius">The radius of the attack</param>
        public void Initialize(PlayerBase player, EffectAdapterDelegate adapter, Vector2 position, float radius)
        {
            // Use default effect package
            weapon.ChangeToDefaultEffectPackage();

            InitializeBase(player, adapter, position, radius);

        }

        /// <summary>
        /// Initialize the falling sword with special effects
        /// </summary>
        /// <param name="player"></param>
        /// <param name="adapter"></param>
        /// <param name="position"></param>
        /// <param name="radius"></param>
        /// <param name="effectPackage"></param>
        public void Initialize(PlayerBase player, EffectAdapterDelegate adapter, Vector2 position, float radius, EffectAssetPackage effectPackage)
        {
            weapon.SetEffectPackage(effectPackage);

            InitializeBase(player, adapter, position, radius);


        }

        private void InitializeBase(PlayerBase player, EffectAdapterDelegate adapter, Vector2 position, float radius)
        {
            mOwner = player;
            mRadius = radius;
            transform.position = position;

            adapter_ = adapter;

            weapon.pCircleRadius = mRadius;
        }


        /// <summary>
        /// Short circuiting effect time. This is because animation doesn't 
        /// resynchronize properly at around 6fps
        /// </summary>
        public void EffectEnd()
        {
            Valrarel.Pool.ObjectPool.sSingleton.ReleaseInstance(gameObject);
        }

        public void DamageEnemy()
        {
            weapon.InstantDamage(adapter_);
            CameraManager.CameraShakeComponent.sSingleton.AttackShake(CameraManager.CameraShakeTypeEnum.Perlin, 0.2f, 0.06f, 2);
        }

        #endregion
    }
}
