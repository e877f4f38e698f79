/*
 * Moves a pooled projectile in a straight line or toward a homing target, sweeping a ray or circle
 * ahead of it each frame and applying an effect package to effect receivers it touches.
 * OnCreatedInitialize must run once before Shoot. Shoot then resets position, direction, speed,
 * layers and timers and enables the component. Update derives speed from elapsed time, hides the
 * sprite until visible_time_, casts only after hit_time_, and stops the flight once speed,
 * max_time_ or max_distance_ runs out, optionally spawning a hit effect. Contact decides on area
 * damage, penetration and release back to the object pool.
 */
using UnityEngine;
using System.Collections.Generic;
using Priterix.Utilities;
using System;
using Priterix.Effect;
using UnityEngine.Serialization;
using Priterix.Stat;
using Valrarel.Pool;
using Valrarel.Data;
using Priterix.Player;

/// <summary>
/// Shootable for player ranged attack
/// </summary>
namespace Priterix
{
    public class Shootable : MonoBehaviour
    {
        #region Nested Class

        private enum DirectionMode
        {
            Constant,
            TargetHoming
        }
        #endregion Nested Class

        #region Variables

        private Transform transform_;
        /// <summary>
        /// Stored as given by SetDirection without normalizing; movement and cast length per frame
        /// scale with its length.
        /// </summary>
        private Vector3 normalized_direction_;
        /// <summary>
        /// Zero selects a thin raycast; any other value selects a circle cast of this radius.
        /// </summary>
        [SerializeField] private float radius = 0;


        [FormerlySerializedAs("m_faceType_")]
        [SerializeField] RangeFaceTypeEnum face_type_;

        private float start_speed_;
        private float stop_acceleration_;
        private int sensible_layers_mask_;
        /// <summary>
        /// Colliders already handled during this flight, so each direct target is processed at most
        /// once per shot; cleared on every Shoot.
        /// </summary>
        private List<Collider2D> sensed_collider2Ds_;

        [SerializeField] bool is_homing_ = false;
        [SerializeField] SpriteRenderer sprite_renderer_;

        /// <summary>
        /// Seconds after launch before the sprite shows; hit_time_ below is the delay before casts
        /// start, both measured on time_type_.
        /// </summary>
        [SerializeField] float visible_time_;
        [SerializeField] float hit_time_;

        EffectAssetPackage effect_package_;
        EffectAdapterDelegate effect_adapter_;

        private float start_time_;
        private float distance_travelled_;
        private float max_distance_;

        [FormerlySerializedAs("hitEffect")]
        [SerializeField] Valrarel.Handle.PrefabHandle hit_effect_;
        [SerializeField] bool is_explosive_;
        [FormerlySerializedAs("playHitEffectOnEnd")]
        [SerializeField] bool play_hit_effect_on_end_;


        [SerializeField] StatNodeReference explosion_radius_;

        private Transform homing_target_;

        [SerializeField, FormerlySerializedAs("m_maxTime")] private float max_time_ = 2f;

        [SerializeField] TimeType time_type_ = TimeType.Game;

        private DirectionMode direction_mode_;
        /// <summary>
        /// Cleared by SetPenetration(true); Shoot does not reset it.
        /// </summary>
        private bool destroy_on_contact_ = true;

        [SerializeField] float homing_turn_value_ = 1f;
        #endregion Variables

        #region Event Handlers

        public void OnCreatedInitialize(object sender, object parameter)
        {
            transform_ = GetComponent<Transform>();
            sensed_collider2Ds_ = new List<Collider2D>();
        }

        public void SetPenetration(bool isPenetrating)
        {
            destroy_on_contact_ = !isPenetrating;  
        }

        public void SetHomingTarget(Transform target)
        {
            homing_target_ = target;
        }
        #endregion Event Handlers

        public void Shoot(Vector2 position, Vector2 direction, float start_speed, float stop_acceleration, float distance, int sensible_layers_mask, EffectAssetPackage effect_package, EffectAdapterDelegate effect_adapter)
        {
            transform_.position = position;
            SetDirection(direction);
            start_speed_ = start_speed;
            stop_acceleration_ = stop_acceleration;
            sensible_layers_mask_ = sensible_layers_mask;
            sensed_collider2Ds_.Clear();

            effect_package_ = effect_package;
            effect_adapter_ = effect_adapter;

            // All later timing in Update is measured from this start time on the same time scale.
            start_time_ = Time.GetTimeData(time_type_).pTime;
            distance_travelled_ = 0;
            max_distance_ = distance;

            this.enabled = true;

            // The sprite starts hidden; Update shows it once visible_time_ has passed.
            if (sprite_renderer_ != null)
            {
                this.sprite_renderer_.enabled = false;
            }
        }

        private void SetDirection(Vector2 direction)
        {
            normalized_direction_ = direction;
            UpdateOrientation();
        }

        private void UpdateOrientation()
        {
            switch (face_type_)
            {
                case RangeFaceTypeEnum.JUST_X:
                    // JUST_X only faces left or right by the sign of x; e.g. (-0.6, 0.8) faces
                    // (-1,0,0), and a zero x counts as right because Mathf.Sign(0) is 1.
                    transform_.right = new Vector3(Mathf.Sign(normalized_direction_.x), 0, 0);
                    break;
                case RangeFaceTypeEnum.COMPLETE:
                    transform_.right = normalized_direction_;
                    break;
            }
        }

        void Update()
        {
            float pass_time = Time.GetTimeData(time_type_).pTime - start_time_;

            bool is_visible = pass_time >= visible_time_;
            bool is_able_to_hit = pass_time >= hit_time_;

            if (sprite_renderer_ != null)
            {
                this.sprite_renderer_.enabled = is_visible;
            }


            // Speed is linear in elapsed time: start_speed_ plus stop_acceleration_ times seconds.
            // E.g. with 20 and -10, speed reaches 0 after 2 s and the flight ends.
            float speed = stop_acceleration_ * (Time.GetTimeData(time_type_).pTime - start_time_) + start_speed_;

            // Flight continues only while all three hold: positive speed, elapsed time within
            // max_time_, and distance travelled below max_distance_.
            if (speed > 0 && Time.GetTimeData(time_type_).pTime - start_time_ <= max_time_ && distance_travelled_ < max_distance_)
            {
                float distance_to_forward = speed * Time.GetTimeData(time_type_).pDeltaTime;

                RaycastHit2D[] all_hits = null;

                // The cast covers the whole step from the current position before moving, so the
                // full path of this frame is checked.
                if (is_able_to_hit)
                {
                    if (radius == 0)
                    {
                        all_hits = Physics2D.RaycastAll(transform_.position, normalized_direction_, distance_to_forward, sensible_layers_mask_);
                    }
                    else
                    {
                        all_hits = Physics2D.CircleCastAll(transform_.position, radius, normalized_direction_, distance_to_forward, sensible_layers_mask_);
                    }
                }

                // Homing turns transform.right toward the target by a lerp factor of
                // homing_turn_value_ times delta time and moves along it. distance_travelled_ is
                // not increased here, so only time and speed end a homing flight.
                if (is_homing_)
                {
                    this.transform.right = Vector2.Lerp(this.transform.right, homing_target_.position - this.transform.position, homing_turn_value_ * Time.GetTimeData(time_type_).pDeltaTime);

                    this.transform.position += this.transform.right * distance_to_forward;
                }
                else
                {
                    transform_.position += distance_to_forward * normalized_direction_;
                    distance_travelled_ += distance_to_forward;
                }
                // all_hits is assigned only when is_able_to_hit is true, so that check must stay
                // first to avoid reading null.
                if (is_able_to_hit && all_hits.Length > 0)
                {
                    Contact(all_hits);
                }
            }
            else
            {
                if (play_hit_effect_on_end_)
                {
                    var hit_effect = hit_effect_.AcquireInstance();
                    hit_effect.transform.position = this.transform.position;
                    // The end effect is rotated to the flight angle from normalized_direction_,
                    // converted from radians to degrees around z.
                    hit_effect.transform.rotation = Quaternion.Euler(new Vector3(0, 0, Mathf.Atan2(normalized_direction_.y, normalized_direction_.x) * Mathf.Rad2Deg)); 
                }

                Ended();
            }
        }

        private void Contact(RaycastHit2D[] raycast_hit_2ds)
        {
            // is_hit stays true unless a new collider without an EffectReceiver is met within 0.1
            // s of launch. isEffectPackageEmpty becomes true as soon as any not-yet-sensed
            // collider is processed, so repeated hits on sensed colliders trigger nothing further.
            bool is_hit = true;
            bool isEffectPackageEmpty = false;
            // With no effect package nothing is processed and the flag stays false, so the
            // projectile neither explodes nor ends on contact.
            if (effect_package_ != null)
            {
                for (int i = 0; i < raycast_hit_2ds.Length; i++)
                {
                    if (!sensed_collider2Ds_.Contains(raycast_hit_2ds[i].collider))
                    {
                        sensed_collider2Ds_.Add(raycast_hit_2ds[i].collider);

                        EffectReceiver receiver = raycast_hit_2ds[i].collider.GetComponent<EffectReceiver>();
                        isEffectPackageEmpty = true;
                        if (receiver == null)
                        {
                            // A receiver-less collider hit in the first 0.1 s does not count as a
                            // hit, so the projectile keeps flying past geometry near its launch
                            // point.
                            if (Time.GetTimeData(time_type_).pTime - start_time_ < 0.1f)
                            {
                                is_hit = false;
                            }
                        }
                        else
                        {
                            // Explosive shots skip direct application; the area pass below applies
                            // the package instead.
                            if (!is_explosive_)
                            {
                                receiver.ApplyEffectPackage(effect_package_, effect_adapter_);
                            }

                        }
                    }
                }
            }

            if (is_hit && isEffectPackageEmpty)
            {
                if (is_explosive_)
                {
                    // Every collider in the radius on the sensed layers is searched for a receiver
                    // in itself or its children.
                    Collider2D[] all_hits = Physics2D.OverlapCircleAll(this.transform.position, explosion_radius_.GetValue(), sensible_layers_mask_);

                    for (int i = 0; i < all_hits.Length; i++)
                    {
                        EffectReceiver receiver = all_hits[i].GetComponentInChildren<EffectReceiver>();

                        if (receiver != null)
                        {
                            receiver.ApplyEffectPackage(effect_package_, effect_adapter_);
                        }
                    }
                }

                // Penetrating shots with a hit effect end only when one of the hits is on the
                // ObstacleHigh layer; penetrating shots without a hit effect keep flying.
                if (hit_effect_ != null)
                {
                    if (destroy_on_contact_)
                    {
                        var hit_effect = hit_effect_.AcquireInstance();
                        hit_effect.transform.position = this.transform.position;
                        hit_effect.transform.rotation = Quaternion.Euler(new Vector3(0, 0, Mathf.Atan2(normalized_direction_.y, normalized_direction_.x) * Mathf.Rad2Deg));
                        Ended();
                    }
                    else
                    {
                        for (int i = 0; i < raycast_hit_2ds.Length; i++)
                        {
                            // NameToLayer returns -1 when the layer name does not exist, and no
                            // object's layer equals -1.
                            if (raycast_hit_2ds[i].collider.gameObject.layer == LayerMask.NameToLayer("ObstacleHigh"))
                            {
                                var hit_effect = hit_effect_.AcquireInstance();
                                hit_effect.transform.position = this.transform.position;
                                hit_effect.transform.rotation = Quaternion.Euler(new Vector3(0, 0, Mathf.Atan2(normalized_direction_.y, normalized_direction_.x) * Mathf.Rad2Deg));
                                Ended();
                                break;
                            }
                        }
                    }
                }
                else if (destroy_on_contact_)
                {
                    Ended();
                }
            }
        }

        /// <summary>
        /// Returns this object to the pool; Shoot re-initializes it on reuse.
        /// </summary>
        private void Ended()
        {
            ObjectPool.sSingleton.ReleaseInstance(this.gameObject);
        }

        public void SetRadius(float weaponRadius)
        {
            radius = weaponRadius;
        }

        #region Signal Handlers

        private void OnBecameInvisibleCallback(object sender, object parameter)
        {
        }
        #endregion Signal Handlers
    }
}
