/*
 * Damages colliders inside a cone of radius circle_radius_ around pTransform, facing a given
 * direction. Each hit first gathers circle overlaps and keeps those whose centre lies within
 * cone_angle_ of the direction. It then casts rays along both cone edges to catch colliders that
 * cross an edge while their centre lies outside. InstantDamage hits once, and EnableWeapon stores
 * the direction and adapter for Update to reuse each frame. Both clear the invincibility lists
 * shared by reference with PriterixUtility.WeaponDamage.
 */
using UnityEngine;

using Priterix.Utilities;
using Priterix.Effect;

namespace Priterix.Weapon
{
    public class ConeWeaponComponent : MeleeWeaponComponentBase
    {
        [SerializeField]
        private float circle_radius_;

        [SerializeField]
        private float cone_angle_;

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

        public float pConeAngle
        {
            get
            {
                return cone_angle_;
            }
            set
            {
                cone_angle_ = value;
            }
        }

        private void DoDamage(EffectAdapterDelegate effect_adapter, Vector2 direction)
        {
            Collider2D[] colliders;

            // At most 10 overlapping colliders are considered per hit.
            colliders = new Collider2D[10];
            int collider_number = Physics2D.OverlapCircleNonAlloc(pTransform.position, circle_radius_, colliders, pSensibleLayerMasks);

            // cone_angle_ is a half-angle measured to the collider's centre, its position plus its
            // offset, so 45 gives a 90° cone. A collider at 30° from the direction passes and one
            // at 60° does not.
            PriterixUtility.WeaponDamage(ref invincible_colliders_, ref invincible_colliders_time_, colliders, collider_number, (collider) => { return Mathf.Abs(Vector3.Angle(direction, (collider.transform.position + (Vector3)(collider.offset) - pTransform.position))) < cone_angle_; }, pEffectPackage, effect_adapter);

            Matrix4x4 rotation_matrix;

            // Rotating the direction by the half-angle gives one cone edge. For direction (1,0)
            // and 45, the ray goes along about (0.707, 0.707).
            rotation_matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.Euler(0.0f, 0.0f, cone_angle_), Vector3.one);
            RaycastHit2D[] hit_2d = Physics2D.RaycastAll(pTransform.position, rotation_matrix * direction, circle_radius_, pSensibleLayerMasks);
            // Drawn only in the Scene view, for checking the edge.
            Debug.DrawRay(pTransform.position, rotation_matrix * direction.normalized * circle_radius_);
            for (int i = 0; i < hit_2d.Length; ++i)
            {
                PriterixUtility.WeaponDamage(ref invincible_colliders_, ref invincible_colliders_time_, hit_2d[i].collider, pEffectPackage, effect_adapter);
            }

            // Same edge test mirrored to -cone_angle_, about (0.707, -0.707) in the example above.
            rotation_matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.Euler(0.0f, 0.0f, -cone_angle_), Vector3.one);
            hit_2d = Physics2D.RaycastAll(pTransform.position, rotation_matrix * direction, circle_radius_, pSensibleLayerMasks);
            Debug.DrawRay(pTransform.position, rotation_matrix * direction.normalized * circle_radius_);
            for (int i = 0; i < hit_2d.Length; ++i)
            {
                PriterixUtility.WeaponDamage(ref invincible_colliders_, ref invincible_colliders_time_, hit_2d[i].collider, pEffectPackage, effect_adapter);
            }
        }

        /// <summary>
        /// Trigger this weapon for a single hit, with an effect adapter
        /// </summary>
        /// <param name="effect_adapter">Adapter</param>
        public void InstantDamage(EffectAdapterDelegate effect_adapter, Vector2 direction)
        {
            // The direction is stored as well, so a later Update without a new EnableWeapon still
            // aims this way.
            direction_ = direction;

            invincible_colliders_.Clear();
            invincible_colliders_time_.Clear();

            DoDamage(effect_adapter, direction_);
        }

        private EffectAdapterDelegate effect_adapter_;

        private Vector2 direction_;
        /// <summary>
        /// Trigger this weapon from the next frame on, with an effect adapter
        /// </summary>
        /// <param name="effect_adapter">Adapter</param>
        public void EnableWeapon(EffectAdapterDelegate effect_adapter, Vector2 direction)
        {
            // Update reuses this direction every frame; the cone does not turn unless EnableWeapon
            // is called again.
            direction_ = direction;

            invincible_colliders_.Clear();
            invincible_colliders_time_.Clear();

            effect_adapter_ = effect_adapter;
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
        /// Only the radius is drawn; the cone's angle and direction are not shown.
        /// </summary>
        void OnDrawGizmosSelected()
        {
            if (Application.isPlaying)
            {
                Gizmos.DrawWireSphere(pTransform.position, circle_radius_);
            }
            else
            {
                Gizmos.DrawWireSphere(transform.position, circle_radius_);
            }
        }

        /// <summary>
        /// Once per update, do damage
        /// </summary>
        private void Update()
        {
            DoDamage(effect_adapter_, direction_);
        }
    }
}
