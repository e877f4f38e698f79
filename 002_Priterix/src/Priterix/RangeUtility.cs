/*
 * Spreads projectiles randomly within a cone. The aim direction is turned into an angle with
 * Atan2, and a uniform angle is picked within half the cone width on either side. Shoot fires one
 * Shootable this way. Throw gives each Throwable its own angle and a random distance from the
 * range.
 */
using UnityEngine;
using Priterix.Effect;
using Priterix;

namespace Priterix
{
    public static class RangeUtility
    {
        public static void Shoot(
            Shootable shootable,
            Vector2 position,
            Vector2 direction,
            float angle_range,
            float startSpeed,
            float stopAcceleration,
            float distance,
            int sensibleLayersMask,
            EffectAssetPackage effect_package,
            EffectAdapterDelegate effect_adapter)

        {
            float angle = Mathf.Atan2(direction.y, direction.x);
            // angle_range is the full cone width in degrees; e.g. 30 allows ±15° (about ±0.26 rad)
            // around the aim.
            float angle_in_rad = angle_range * Mathf.Deg2Rad;

            float selected_angle = UnityEngine.Random.Range(
                angle - 0.5f * angle_in_rad,
                angle + 0.5f * angle_in_rad);

            // Built from cos and sin, so the direction has unit length whatever the input's
            // length.
            Vector3 selected_direction = new Vector3(Mathf.Cos(selected_angle), Mathf.Sin(selected_angle));

            shootable.Shoot(position, selected_direction, startSpeed, stopAcceleration, distance, sensibleLayersMask, effect_package, effect_adapter);
        }

        public static void Throw(
            Throwable[] throwables,
            Vector2 position,
            Vector2 direction,
            float angle_range,
            Valrarel.RangeValue distanceRange)

        {
            float angle = Mathf.Atan2(direction.y, direction.x);
            float angle_in_rad = angle_range * Mathf.Deg2Rad;

            for (int i = 0; i < throwables.Length; i++)
            {

                float selected_angle = UnityEngine.Random.Range(
                    angle - 0.5f * angle_in_rad,
                    angle + 0.5f * angle_in_rad);

                Vector3 selected_direction = new Vector3(Mathf.Cos(selected_angle), Mathf.Sin(selected_angle));

                // Each throwable draws its own distance, so items in one throw can land at
                // different ranges.
                throwables[i].Throw(position, selected_direction, distanceRange.GetRandomFloat());
            }
        }
    }

}
