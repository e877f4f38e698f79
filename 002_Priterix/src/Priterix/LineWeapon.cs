/*
 * Applies an effect package to everything found along a circle cast from this object's position,
 * limited to a range and to combat layers chosen in the inspector. Awake combines those layers
 * into a mask once, and each Shoot casts with it, looks up an EffectReceiver in each hit object's
 * children and hands it the package and the caller's adapter. Hits with no receiver are skipped.
 */
using System.Collections.Generic;
using UnityEngine;
using Priterix.Effect;

namespace Priterix
{
    public class LineWeapon : MonoBehaviour
    {
        [SerializeField]
        List<CombatLayer> sensible_layers_;

        /// <summary>
        /// Built in Awake only; edits to the layer list after Awake do not change it.
        /// </summary>
        int sensible_layers_mask_;

        [SerializeField]
        float range;

        [SerializeField]
        Vector2 direction;
        public float pRange { get { return range; } set { range = value; } }
        public Vector2 pDirection { get { return direction; } set { direction = value; } }

        [SerializeField]
        float radius;

        /// <summary>
        /// ORs the bits of each listed combat layer, so an empty list gives 0 and the cast finds
        /// nothing.
        /// </summary>
        void UpdateSensibleLayersMask()
        {
            sensible_layers_mask_ = 0;

            for(int i = 0; i < sensible_layers_.Count; ++i)
            {
                sensible_layers_mask_ |= Layers.CombatLayerToInt(sensible_layers_[i]);
            }
        }

        [SerializeField]
        EffectAssetPackage effectPackage;

        void Awake()
        {
            UpdateSensibleLayersMask();
        }

        public int getSensibaleLayeMask()
        {
            return sensible_layers_mask_;
        }

        public void Shoot(EffectAdapterDelegate adapter)
        {
            // CircleCastAll returns every collider along the path, not only the nearest, so one
            // shot can reach several targets.
            RaycastHit2D[] hits = Physics2D.CircleCastAll(transform.position, radius, direction, range, sensible_layers_mask_);
            for (int i = 0; i < hits.Length; ++i)
            {
                EffectReceiver damagedEffectReceiver = hits[i].transform.gameObject.GetComponentInChildren<EffectReceiver>();

                if (damagedEffectReceiver != null)
                {
                    damagedEffectReceiver.ApplyEffectPackage(effectPackage, adapter);
                }
            }
        }

        /// <summary>
        /// Same as Shoot but casts along the given direction; the stored direction stays unchanged.
        /// </summary>
        public void Shoot(EffectAdapterDelegate adapter, Vector2 direction)
        {
            RaycastHit2D[] hits = Physics2D.CircleCastAll(transform.position, radius, direction, range, sensible_layers_mask_);
            for (int i = 0; i < hits.Length; ++i)
            {
                EffectReceiver damagedEffectReceiver = hits[i].transform.gameObject.GetComponentInChildren<EffectReceiver>();

                if (damagedEffectReceiver != null)
                {
                    damagedEffectReceiver.ApplyEffectPackage(effectPackage, adapter);
                }
            }
        }
        public int getSensibleLayerMask()
        {
            return sensible_layers_mask_;
        }
        public float getRadius()
        {
            return radius;
        }

        /// <summary>
        /// Draws the cast line at full range and the cast circle at its origin.
        /// </summary>
        public void OnDrawGizmosSelected()
        {
            Gizmos.color = Color.red;
            Gizmos.DrawLine(transform.position, (Vector2)transform.position + direction.normalized * range);
            Gizmos.DrawWireSphere(transform.position, radius);
        }
    }
}
