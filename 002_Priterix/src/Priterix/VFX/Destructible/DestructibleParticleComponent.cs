/*
 * Piece of debris that can be thrown and then fades away on the ground. It has two states. On the
 * ground, Update raises a timer and drives the opacity of both the sprite and its shadow from a
 * curve, and releases the object at zero. ThrowStarted switches to the throwing state: it makes
 * the piece fully opaque, stores the throw and makes the rigidbody kinematic. While thrown,
 * ThrowUpdate lowers the shadow by the current height, and any collision aborts the throw.
 * ThrowEnded restores the ground state with the timer at zero, so fading starts over from the
 * landing.
 */
using Valrarel.Utilities;
using UnityEngine;
using Priterix.VFX.Throw;

namespace Priterix.VFX.Destructible
{
    /// <summary>
    /// Handles the destructible part behaviour.
    /// </summary>
    [RequireComponent(typeof(Collider2D))]
    public class DestructibleParticleComponent : MonoBehaviour,
                                                 IThrowable
    {
        #region Private Fields
        [SerializeField]
        private SpriteRenderer sprite_renderer_;

        [SerializeField]
        private AnimationCurve opacity_curve_;

        [SerializeField]
        private Transform shadow_transform_;

        [SerializeField]
        private SpriteRenderer shadow_sprite_renderer_;

        [SerializeField]
        private Rigidbody2D rigid_body_;

        /// <summary>
        /// Holds the active throw only while state_ is Throwing; it is cleared on reset.
        /// </summary>
        private ThrowEffect throw_effect_;

        /// <summary>
        /// Seconds spent on the ground since the last reset; it is the input to the opacity curve.
        /// </summary>
        private float timer_;

        /// <summary>
        /// Update fades the piece only in OnGround, and collisions abort only in Throwing.
        /// </summary>
        private DestructiblePartStateEnum state_;
        #endregion

        #region Private Method
        /// <summary>
        /// Resets the fields.
        /// </summary>
        private void ResetFields()
        {
            // Shared by Initialize and ThrowEnded, so both a new piece and a landed piece start
            // the ground fade from time zero.
            state_ = DestructiblePartStateEnum.OnGround;
            timer_ = 0.0f;
            // Puts the shadow back under the sprite; during a throw ThrowUpdate moves it down by
            // the height.
            shadow_transform_.localPosition = Vector3.zero;
            throw_effect_ = null;
            // Non-kinematic on the ground so physics can act on the piece again; during a throw it
            // is kinematic, so physics forces do not move it against the throw.
            rigid_body_.isKinematic = false;
            // Hides the shadow until the next Update, which sets its alpha from the curve.
            shadow_sprite_renderer_.SetAlpha(0.0f);
        }
        #endregion

        #region Public members
        /// <summary>
        /// Initialize with sprite.
        /// </summary>
        /// <param name="sprite">Sprite.</param>
        public void Initialize(Sprite sprite)
        {
            sprite_renderer_.sprite = sprite;
            // Runs after setting the sprite, so a pooled piece used again starts in the ground
            // state and its fade starts over.
            ResetFields();
        }
        #endregion

        #region Unity functions
        //---------------------------------------------------------------------
        private void Update()
        {
            if (state_ == DestructiblePartStateEnum.OnGround)
            {
                timer_ += Time.pLevel.pDeltaTime;

                // The curve maps seconds on the ground to opacity, so its shape sets both how long
                // the piece lingers and how fast it fades.
                float opacity = opacity_curve_.Evaluate(timer_);

                sprite_renderer_.SetAlpha(opacity);
                shadow_sprite_renderer_.SetAlpha(opacity);

                // The piece goes back to the pool only when the curve reaches zero or below, so a
                // curve that stays above zero keeps it alive.
                if (opacity <= 0)
                {
                    GameObjectUtility.Release(gameObject);
                }
            }
        }
        //---------------------------------------------------------------------
        private void OnCollisionEnter2D(Collision2D collision)
        {
            if (state_ == DestructiblePartStateEnum.Throwing)
            {
                // throw_effect_ is set in ThrowStarted together with the Throwing state, so
                // hitting anything mid-flight cuts the throw short.
                throw_effect_.Abort();
            }
        }
        //---------------------------------------------------------------------
        #endregion

        #region Throwable callbacks
        //---------------------------------------------------------------------
        public void ThrowStarting(ThrowEffect throw_effect)
        {
        }
        //---------------------------------------------------------------------
        public void ThrowStarted(ThrowEffect throw_effect)
        {
            state_ = DestructiblePartStateEnum.Throwing;

            sprite_renderer_.SetAlpha(1.0f);
            shadow_sprite_renderer_.SetAlpha(1.0f);

            throw_effect_ = throw_effect;
            // Set last, after the throw is stored.
            rigid_body_.isKinematic = true;
        }
        //---------------------------------------------------------------------
        public void ThrowEnded(ThrowEffect throw_effect)
        {
            ResetFields();
        }
        //---------------------------------------------------------------------
        public void ThrowUpdate(ThrowEffect throw_effect)
        {
            // Offsets the shadow straight down by the throw height: at a height of 0.5 the shadow
            // sits at (0, -0.5, 0) below the sprite.
            shadow_transform_.localPosition = Vector3.down * throw_effect.GetCurrentHeight();
        }
        //---------------------------------------------------------------------
        public void ThrowNotification(ThrowEffect throw_effect, int notification)
        {
        }
        //---------------------------------------------------------------------
        #endregion
    }
}
