/*
 * Champion power that fires a ring of sparks at random intervals of enemy time while its owner has
 * a target it can see. Until an owner is bound, each frame searches the parents for an EnemyBase.
 * Each burst spreads its shots evenly around a circle from a random starting angle, using the
 * damage stat set on the power.
 */
using System;
using UnityEngine;
using Priterix.Effect;
using Priterix.Enemy;
using Priterix.Champion;
using Priterix.Utilities;
using Valrarel;
using Valrarel.Data;
using Valrarel.Pool;
using Priterix.LevelGeneration;
using Valrarel.Handle;

namespace Priterix.Champion.ElectrifiedPower
{
    public class ElectrifiedPower :ChampionPowerParent
    {

        [SerializeField] RangeWeaponComponent range_weapon_;
        [SerializeField] RangeValue spark_count_;
        [SerializeField] RangeValue shootSparkInterval;

        float next_spark_shoot_time_;

        private void Update()
        {
            // With no owner yet, this frame only looks one up, and shooting starts on a later
            // frame.
            if (enemy_)
            {
                if (enemy_.pEnemySenseComponent.pHaveTarget && enemy_.pEnemySenseComponent.CanSeeTarget())
                {
                    if (Time.pEnemy.pTime > next_spark_shoot_time_)
                    {
                        next_spark_shoot_time_ = Time.pEnemy.pTime + shootSparkInterval.GetRandomFloat();
                        Shoot();
                    }
                }
            }
            else
            {
                enemy_ = GetComponentInParent<EnemyBase>();
            }
        }
        /// <summary>
        /// Rotates by 360/count before each shot, so the first shot is already one step past the
        /// random start. For example, count 4 with a 30° start fires at 120°, 210°, 300° and 30°. A
        /// count of 0 fires nothing.
        /// </summary>
        public void Shoot()
        {
            int count = spark_count_.GetRandomInt();

            // The integer Random.Range excludes 180, so the start angle is a whole degree from 0
            // to 179.
            var rot_random = Matrix4x4.TRS(Vector3.zero, Quaternion.Euler(0, 0,
                UnityEngine.Random.Range(0, 180)), Vector3.one);
            Vector2 direction = new Vector2(1f, 0);
            direction = rot_random * direction;

            var rot = Matrix4x4.TRS(Vector3.zero, Quaternion.Euler(0, 0, 360f / count), Vector3.one);
            for (int i = 0; i < count; i++)
            {
                direction = rot * direction;
                range_weapon_.SetDirection(direction, false);
                range_weapon_.Shoot(
                    Utilities.EffectUtility.CommonEffectAdapter(
                    enemy_,
                null,
                PowerDamageStat,
                direction,
                halt_duration_stat: null
                    ),
                direction, UnityEngine.Random.Range(0.8f, 1.5f));
            }
        }
    }
    public static class ElectrifiedPowerAnimationStates
    {
        public static readonly int sStart = Animator.StringToHash("Start");
        public static readonly int sIdle = Animator.StringToHash("Idle");
    }
}
