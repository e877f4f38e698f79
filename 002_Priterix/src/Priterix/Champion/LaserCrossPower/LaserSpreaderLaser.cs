/*
 * Drives one flickering line laser under a laser cross node. Each frame it randomizes the line
 * width and re-fires its line weapon every shootDelay seconds using the last adapter passed to
 * Shoot. SetLaser circle-casts along a direction against the ObstacleHigh layer. It stops the
 * drawn line just short of the nearest hit, or at maxRange, and sets the weapon range slightly
 * shorter.
 */
using UnityEngine;
using Priterix.Weapon;
using Priterix.Player;
using Priterix.Effect;

namespace Priterix.Champion.LaserCrossPower
{
    public class LaserSpreaderLaser : MonoBehaviour
    {
        private LaserCrossNode node;
        private LineRenderer lineRenderer;

        private LineWeapon weapon;

        private float shootDelay = 0.5f;
        private bool isShooting;
        private float lastShotTime;

        private EffectAdapterDelegate adapter;

        void Awake()
        {
            lineRenderer = GetComponent<LineRenderer>();
            node = GetComponentInParent<LaserCrossNode>();
            weapon = GetComponent<LineWeapon>();
            isShooting = false;
        }

        void Update()
        {
            // The width is redrawn between 1 and 2 every frame for a flicker effect.
            float size = Random.Range(1f, 2f);
            lineRenderer.SetWidth(size, size);

            // Fires at most once every shootDelay (0.5) seconds of enemy time, reusing the adapter
            // stored by the previous Shoot call.
            if (lastShotTime + shootDelay < Time.pEnemy.pTime)
            {
                Shoot(adapter);
            }
        }

        public void Shoot(EffectAdapterDelegate adapter)
        {
            lastShotTime = Time.pEnemy.pTime;
            weapon.Shoot(adapter);
            this.adapter = adapter;
        }

        public void SetLaser(Vector2 direction)
        {
            // With a nearest hit at distance 8, the line ends at 7.9 and the weapon range becomes
            // 6.9; with no hits, it is 500.75 and 499.75.
            float maxRange = 500.75f;
            float actualRange = 0;

            RaycastHit2D[] hits =
                Physics2D.CircleCastAll(transform.position, 1.0f, direction, maxRange,
                    1 << LayerMask.NameToLayer("ObstacleHigh"));

            if (hits.Length > 0)
            {
                actualRange = FindClosestHitIndex(hits) - 0.1f;
            }
            else
            {
                actualRange = maxRange;
            }


            lineRenderer.SetPositions(new Vector3[]
            {
                transform.position,
                new Vector3(transform.position.x + actualRange*direction.x,
                    transform.position.y + actualRange*direction.y)
            });

            weapon.pRange = actualRange - 1;
        }

        /// <summary>
        /// Returns the smallest distance from this transform to any hit point, not an index, so the
        /// caller uses it directly as a length.
        /// </summary>
        private float FindClosestHitIndex(RaycastHit2D[] hits)
        {
            Vector2 pos = new Vector2(transform.position.x, transform.position.y);

            float distanceTemp = Vector2.Distance(hits[0].point, pos);

            for (int i = 0; i < hits.Length; i++)
            {
                if (Vector2.Distance(hits[i].point, pos) < distanceTemp)
                {
                    distanceTemp = Vector2.Distance(hits[i].point, pos);
                }
            }

            return distanceTemp;
        }

        public void Trigger_OnEnter_EventHandler(object sender, object parameter)
        {
            PlayerBase player = ((Collider2D)parameter).GetComponent<PlayerBase>();
        }

        public void Trigger_OnExitEventHandler(object sender, object parameter)
        {
            PlayerBase player = ((Collider2D)parameter).GetComponent<PlayerBase>();
        }
    }
}
