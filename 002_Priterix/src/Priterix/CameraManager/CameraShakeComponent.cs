/*
 * Shakes the camera by writing a random local x/y offset each frame while keeping z at a fixed
 * resting position. Shake and its presets start a time-limited shake, timed on Time.pGame, that
 * fades out and turns itself off. SetShake starts or stops an open-ended shake at constant
 * strength. While shaking is off, or the game clock shows zero delta time, the transform is put
 * back at the resting position.
 */
using UnityEngine;

namespace Priterix.CameraManager
{
    [ExecuteInEditMode]
    public class CameraShakeComponent : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake; the last instance to awaken wins.
        /// </summary>
        public static CameraShakeComponent sSingleton { get; private set; }

        private CameraShakeTypeEnum shake_type_enum_;
        [SerializeField]
        private bool is_enabled_ = false;
        [SerializeField]
        private float duration_;
        [SerializeField]
        private float speed_;
        [SerializeField]
        private float magnitude_;
        private Transform camera_transform_ = null;
        private bool is_time_based_;
        private float shake_start_time_ = 0;
        /// <summary>
        /// Resting local position; shakes replace x and y with a random offset around zero and keep
        /// this z.
        /// </summary>
        private static Vector3 original_position_ = new Vector3(0, 0, -10);

        private void Enable(bool is_time_based)
        {
            is_time_based_ = is_time_based;
            is_enabled_ = true;
        }

        private void Disable()
        {
            is_enabled_ = false;
        }

        private void Awake()
        {
            sSingleton = this;
            camera_transform_ = transform;
            Disable();
        }

        /// <summary>
        /// Restarts the timer and replaces any running shake, whether time-based or not.
        /// </summary>
        public void Shake(CameraShakeTypeEnum shake_type_enum = CameraShakeTypeEnum.Perlin,
                            float duration = 0.3f,
                            float magnitude = 0.08f,
                            float speed = 3)
        {
            shake_start_time_ = Time.pGame.pTime;
            duration_ = duration;
            magnitude_ = magnitude;
            speed_ = speed;
            shake_type_enum_ = shake_type_enum;

            Enable(true);
        }

        /// <summary>
        /// Not time-based: shakes at constant magnitude until called again with is_enabled false.
        /// </summary>
        public void SetShake(bool is_enabled,
                            float magnitude,
                            CameraShakeTypeEnum shake_type_enum)
        {
            if (is_enabled)
            {
                magnitude_ = magnitude;
                shake_type_enum_ = shake_type_enum;

                Enable(false);
            }
            else
            {
                Disable();
            }
        }

        public void AttackShake(CameraShakeTypeEnum shake_type_enum = CameraShakeTypeEnum.Perlin,
                                float duration = 0.2f,
                                float magnitude = 0.06f,
                                float speed = 2)
        {
            Shake(shake_type_enum, duration, magnitude, speed);
        }

        public void HeavyAttackShake(CameraShakeTypeEnum shake_type_enum = CameraShakeTypeEnum.Perlin,
                                    float duration = 0.4f,
                                    float magnitude = 0.10f,
                                    float speed = 3)
        {
            Shake(shake_type_enum, duration, magnitude, speed);
        }

        private void Update()
        {
            if (is_enabled_)
            {
                // Zero delta time holds the resting position without ending the shake.
                if (Time.pGame.pDeltaTime > 0)
                {
                    ShakingR();
                }
                else
                {
                    SetToOrginalPosition();
                }

                // Duration is checked after the move, so the last shaken frame is the one where
                // elapsed time reaches the duration.
                if (is_time_based_)
                {
                    if ((Time.pGame.pTime - shake_start_time_) >= duration_)
                    {
                        Disable();
                    }
                }

            }
            else
            {
                SetToOrginalPosition();
            }
        }

        void SetToOrginalPosition()
        {
            camera_transform_.localPosition = original_position_;
        }

        private void ShakingR()
        {
            float shake_x;
            float shake_y;
            float damper;

            if (is_time_based_)
            {
                var shake_progress = Time.pGame.pTime - shake_start_time_;
                var origin_pos = original_position_;
                var damper_value = shake_progress / duration_;
                // Full strength for the first 75% of the duration, then a linear fade to zero.
                // Half way, 4×0.5−3 clamps to 0, giving 1; at 87.5% it gives 0.5; at the end it
                // gives 0.
                damper = 1.0f - Mathf.Clamp(4.0f * damper_value - 3.0f, 0.0f, 1.0f);

                // Each axis is uniform in [-1, 1] scaled by magnitude, so with 0.08 the offset
                // stays within ±0.08 per axis.
                shake_x = UnityEngine.Random.value * 2.0f - 1.0f;
                shake_y = UnityEngine.Random.value * 2.0f - 1.0f;
                shake_x *= magnitude_ * damper;
                shake_y *= magnitude_ * damper;

                camera_transform_.localPosition = new Vector3(shake_x, shake_y, origin_pos.z);
            }
            else
            {
                damper = 1.0f;
                var origin_pos = original_position_;
                shake_x = UnityEngine.Random.value * 2.0f - 1.0f;
                shake_y = UnityEngine.Random.value * 2.0f - 1.0f;
                shake_x *= magnitude_ * damper;
                shake_y *= magnitude_ * damper;

                camera_transform_.localPosition = new Vector3(shake_x, shake_y, origin_pos.z);
            }
        }
    }
}
