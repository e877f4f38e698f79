/*
 * Makes a health globe pickup that can be thrown. While thrown it shows a minimap gizmo, and when
 * the throw ends its collider is enabled. The first player to touch it is healed and given mana;
 * then the collider is disabled, the globe goes back to the object pool, a drink sound plays and
 * the gizmo is removed. Releasing the globe to the pool switches its animator to the Effectless
 * state.
 */
using UnityEngine;
using Priterix.LevelGeneration.Link;
using Priterix.Sound;
using Priterix.Utilities;
using Priterix.VFX.Throw;


namespace Priterix.Loot
{
    public class HealthGlobeComponent : MonoBehaviour, IThrowable
    {
        private const string kShowEffectAnimationParameter = "ShowEffect";

        [SerializeField]
        private Collider2D collider_;
        [SerializeField]
        private float heal_factor_;
        [SerializeField]
        private float mana_regen_amount_;
        [SerializeField]
        private Animator animator_;

        [SerializeField]
        private SpriteRenderer body_;
        [SerializeField]
        private SpriteRenderer effect_;

        [SerializeField]
        private GenericFMODEventHandler fmod_event_handler_;

        private MinimapGizmoComponent miniMapGizmo;
        private static readonly int sEffectlessState = Animator.StringToHash("Effectless");

        public void DroppingDone()
        {
            // Re-enables pickup. The trigger handler disables the collider, so a reused globe
            // accepts players again only after its next throw ends.
            collider_.enabled = true;
        }

        public void OnRelease(object sender, object paramter)
        {
            animator_.Play(sEffectlessState);
        }

        public void OnTriggerEnter_EventHandler(object sender, object paramter)
        {
            // paramter must be the Collider2D that entered; only colliders carrying a PlayerBase
            // trigger the pickup.
            var collider = paramter as Collider2D;

            var health_component = collider.GetComponent<HealthComponent>();
            var player = collider.GetComponent<Player.PlayerBase>();
            if (player != null)
            {
                player.HealthGlobeAcquired(heal_factor_, mana_regen_amount_);
                collider_.enabled = false;

                Valrarel.Pool.ObjectPool.sSingleton.ReleaseInstance(gameObject, false);
                
                fmod_event_handler_.FMODEvent_HealthGlobeDrink();

                PriterixUtility.RemoveGizmoFromMinimap(miniMapGizmo);       
            }
        }
        
        public void ThrowStarted(ThrowEffect throw_effect)
        {
            miniMapGizmo = PriterixUtility.AddGizmoToMinimap("Health Globe", GizmoSpriteEnum.HPPotion, transform.position);
        }

        public void ThrowStarting(ThrowEffect throw_effect)
        {

        }

        public void ThrowEnded(ThrowEffect throw_effect)
        {     
            DroppingDone();       
        }

        public void ThrowUpdate(ThrowEffect throw_effect)
        {
        }

        public void ThrowNotification(ThrowEffect throw_effect, int notification)
        {
        }
    }
}
