/*
 * Damages colliders within a circle, or a ring when inner_radius_ is positive, around pTransform.
 * InstantDamage hits once, while EnableWeapon stores the adapter and enables the component so that
 * Update hits every frame until DisableWeapon. Both entry points clear the invincibility lists
 * first and then pass them by reference to PriterixUtility.WeaponDamage, which shares them across
 * the hits of one activation.
 */
using UnityEngine;

using Priterix.Utilities;
using Priterix.Effect;

namespace Priterix.Weapon
{
    /// <summary>
    /// The component for a circular range of attack
    /// </summary>
    public class CircleWeaponComponent : MeleeWeaponComponentBase
    {
        [SerializeField]
        private float circle_radius_;

        [SerializeField]
        private float inner_radius_;

        public float pCircleRadius
        {
            get {
                return circle_radius_;
            }
            set
            {
                circle_radius_ = value;
            }
        }

        public float pInnerRadius
        {
            get
            {
                return inner_radius_;
            }
            set
            {
                inner_radius_ = value;
            }
        }

        private void DoDamage(EffectAdapterDelegate effect_adapter)
        {
            Collider2D[] colliders;

            // OverlapCircleNonAlloc fills at most this buffer's 20 slots, so any further overlaps
            // this frame are not damaged.
            colliders = new Collider2D[20];
            int collider_number = Physics2D.OverlapCircleNonAlloc(pTransform.position, circle_radius_, colliders, pSensibleLayerMasks);

            System.Predicate<Collider2D> conditional = delegate(Collider2D collider)
            {
                // The distance is measured from this component's own transform, while the overlap
                // is centred on pTransform. With a radius of 3 and an inner radius of 1, a
                // collider 0.5 away is filtered out and one 2 away passes.
                return Vector2.Distance(collider.transform.position, transform.position) >= inner_radius_; 
            };
            if (inner_radius_ <= 0.0f)
            {
                // With no inner radius, null is passed in place of the distance test.
                conditional = null;
            }

            PriterixUtility.WeaponDamage(ref invincible_colliders_, ref invincible_colliders_time_, colliders, collider_number, conditional, pEffectPackage, effect_adapter);
        }

        public int CheckNumberOfTargets()
        {
            Collider2D[] colliders;

            // The count can never exceed this buffer's length of 10.
            colliders = new Collider2D[10];
            int collider_number = Physics2D.OverlapCircleNonAlloc(pTransform.position, circle_radius_, colliders, pSensibleLayerMasks);

            return collider_number;
        }

        /// <summary>
        /// Trigger this weapon for a single hit, with an effect adapter
        /// </summary>
        /// <param name="effect_adapter">Adapter</param>
        public void InstantDamage(EffectAdapterDelegate effect_adapter)
        {
            // Clearing first means colliders from an earlier activation can be hit again.
            invincible_colliders_.Clear();
            invincible_colliders_time_.Clear();

            DoDamage(effect_adapter);
        }

        private EffectAdapterDelegate effect_adapter_;

        /// <summary>
        /// Trigger this weapon from the next frame on, with an effect adapter
        /// </summary>
        /// <param name="effect_adapter">Adapter</param>
        public void EnableWeapon(EffectAdapterDelegate effect_adapter)
        {
            invincible_colliders_.Clear();
            invincible_colliders_time_.Clear();

            effect_adapter_ = effect_adapter;
            // Setting enabled makes Unity call Update, so damage starts on the next frame with the
            // stored adapter.
            enabled = true;
        }

        /// <summary>
        /// Disable the weapon
        /// </summary>
        public void DisableWeapon()
        {
            enabled = false;
        }

        /// <summary>
        /// pTransform is used only while playing; in edit mode the gizmos fall back to this
        /// transform.
        /// </summary>
        void OnDrawGizmosSelected()
        {
            if (Application.isPlaying)
            {
                Gizmos.DrawWireSphere(pTransform.position, circle_radius_);
                Gizmos.DrawWireSphere(pTransform.position, inner_radius_);
            }
            else
            {
                Gizmos.DrawWireSphere(transform.position, circle_radius_);
                Gizmos.DrawWireSphere(transform.position, inner_radius_);
            }
        }

        /// <summary>
        /// Once per update, do damage
        /// </summary>
        private void Update()
        {
            DoDamage(effect_adapter_);
        }
    }
}
