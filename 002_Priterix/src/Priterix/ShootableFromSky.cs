/*
 * Drives one arrow of a sky attack through a small state machine. Shoot places the arrow, points
 * it up and sets it rising. When the renderer leaves the camera view while rising, the arrow
 * either hands off to the player's RainOfArrow component and returns to the pool, or, if a ground
 * explosion object was spawned, waits 0.2 s, jumps above the target and falls. On passing below
 * the target's y it explodes the spawned object, and an animation event later returns the arrow to
 * the pool. OnCreatedInitialize must run before Shoot to cache the transform.
 */
using System.Collections.Generic;
using UnityEngine;
using Valrarel;
using Valrarel.Pool;
using Priterix.Effect;
using Priterix.Rune;
using Priterix.Player;
using Priterix.Character.Player.Daughter01.Rain_Of_Arrow;
using System.Collections;

namespace Priterix
{
    public class ShootableFromSky : MonoBehaviour
    {
        private enum ArrowStates
        {
            disabled,
            rising,
            falling,
            explode
        }


        #region Private variables
        private Vector3 target_;
        private Vector3 startTransform_;
        private Vector3 direction;
        private float speed_;
        private Transform m_transform;
        [SerializeField] float joystic_detection_angle_ = 45f;
        [SerializeField] float joystick_enemyless_distance_ = 5f;
        private PlayerBase playerBase_;
        private RainOfArrow rainOfArrowComponent_;
        [SerializeField] Valrarel.Data.StatAssetBase explosion_radius_;
        private Valrarel.Handle.PrefabHandle groundHitEffect;
        [SerializeField] Valrarel.Handle.PrefabHandle defaultGroundHitEffect;
        ShootableSkyAreaDamage explosionObject;
        [SerializeField] PlayerFMODEventHandler fmod_event_handler_;
        private FocusComponent focusComp_;

        private MaterialPropertyBlockSetterComponent m_blinkEffectComponent;

        private ArrowStates currentState_;
        #endregion

        [SerializeField] TimeType time_type_ = TimeType.Game;

        #region Event Handler

        public void OnCreatedInitialize(object sender, object parameter)
        {
            m_transform = this.gameObject.transform;
        }

        private void Update()
        {
            // Movement uses speed_ on the chosen time scale; only the falling state checks for
            // arrival.
            switch (currentState_)
            {
                case ArrowStates.disabled:
                    //Arrows disabled
                    break;
                case ArrowStates.rising:
                    m_transform.position += new Vector3(0, 1, 0) * speed_ * Time.GetTimeData(time_type_).pDeltaTime;
                    break;
                case ArrowStates.falling:
                    m_transform.position += new Vector3(0, -1, 0) * speed_ * Time.GetTimeData(time_type_).pDeltaTime;
                    // Arrival means crossing below the target height; x was already set to the
                    // target's x in startFalling.
                    if(m_transform.position.y < target_.y)
                    {
                        currentState_ = ArrowStates.explode;
                    }
                    break;
                case ArrowStates.explode:
                    Explode();
                    break;
                default:
                    break;
            }
        }

        public void Shoot(PlayerBase player, Vector3 startPostion, Vector3 target, float speed, EffectAssetPackage effect_package)
        {
            currentState_ = ArrowStates.rising;
            m_transform.position = startPostion;
            m_transform.rotation =  Quaternion.Euler(0, 0, 90);
            speed_ = speed;
            target_ = target;
            playerBase_ = player;
            focusComp_ = playerBase_.GetComponent<FocusComponent>();
            rainOfArrowComponent_ = playerBase_.GetComponentInChildren<RainOfArrow>();
            explosionObject = null;

            startTransform_ = startPostion;
            direction = new Vector3((target_.x - startPostion.x)/2.0f,target_.y,0) - startPostion;
            direction = direction.normalized;
            // The ground effect comes from the rune in slot 1 when one is equipped, and from the
            // serialized default otherwise.
            if(playerBase_.pRuneManager.GetRune(RuneSlotEnum.RuneSlot1) != null)
                groundHitEffect = playerBase_.pRuneDataContainer.GetRuneData(playerBase_.pRuneManager.GetRune(RuneSlotEnum.RuneSlot1).pRuneEnum).GetEffectPrefabHandle(RuneEffectTypes.ExplosionObject);
            else
                groundHitEffect = defaultGroundHitEffect;

            if (groundHitEffect != null)
            {
                // An explosion object is spawned at the target only when the player is out of
                // focus or the rain of arrows is locked. Otherwise explosionObject stays null and
                // the arrow later hands off to RainOfArrow. The cast requires playerBase_ to be a
                // Player.Linda, or it throws.
                if((focusComp_.isInFocus == false) || ((Player.Linda)playerBase_).rainOfArrowIsLocked())
                {
                    var hit_effect = groundHitEffect.AcquireInstance();

                    hit_effect.SetActive(true);
                    hit_effect.transform.position = target_;
                    explosionObject = hit_effect.GetComponent<ShootableSkyAreaDamage>();
                    // The area damage object receives this arrow, the player and the package, and
                    // is later told to explode through Explode.
                    explosionObject.Init(this,player, effect_package);
                }
            }

            
        }

        /// <summary>
        /// Unity calls this when no camera sees the renderer any more; only the rising state
        /// reacts, so leaving view in any other state does nothing.
        /// </summary>
        private void OnBecameInvisible()
        {
            if (currentState_ == ArrowStates.rising)
            {
                if (explosionObject != null)
                {
                    fmod_event_handler_.FMODEvent_Player02_ExplosiveArrowImpact();
                    // The impact sound plays as the arrow leaves view, before the 0.2 s delay.
                    StartCoroutine(startFalling(0.2f));
                }
                else {
                    // Passes the current height and the target to RainOfArrow, then disables this
                    // arrow and returns it to the pool at once.
                    rainOfArrowComponent_.Shoot(this.transform.position.y, new Vector2(target_.x, target_.y), playerBase_);
                    currentState_ = ArrowStates.disabled;
                    Cooldown();
                }

            }
        }

        IEnumerator startFalling(float wait)
        {
            // WaitForSeconds counts Unity's scaled time, not time_type_.
            yield return new WaitForSeconds(wait);
            currentState_ = ArrowStates.falling;
            // Moves the arrow over the target at its current height and points it down.
            this.transform.position = new Vector3(target_.x, this.transform.position.y, 0);
            this.transform.rotation = Quaternion.Euler(0, 0, -90);
        }
        void Explode()
        {
            // Switching to disabled first keeps Update from calling Explode again on the next
            // frame.
            currentState_ = ArrowStates.disabled;
            explosionObject.Explode();
        }

        void Cooldown() {
            //Clear arrow
            ObjectPool.sSingleton.ReleaseInstance(this.gameObject);
        }
        /// <summary>
        /// Called from an animation event; ends the arrow's life by returning it to the pool.
        /// </summary>
        public void AnimationEvent_ExplosionDone()
        {
            Cooldown();
        }
    }
}
#endregion
