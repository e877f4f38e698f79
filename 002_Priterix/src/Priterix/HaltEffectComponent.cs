/*
 * Freezes an entity while one or more Halt effects are active, counting overlapping starts and
 * ends after InitializeOnCreated registers it with each receiver. The first start interrupts the
 * state machine and uses this component's enabled flag as the halted marker. It stops animators,
 * listed components, facing and movement, and gives player entities a tint and a pooled visual.
 * When the count returns to zero, the visual is cleared and everything resumes; each effect's
 * duration is scaled by a halt duration stat.
 */
#pragma warning disable 0067, 0168
#region Using Directive

using System.Collections.Generic;

using UnityEngine;

using Priterix.Effect;
using Priterix.Player.Input;
using Priterix.Stat;

using ZenraRen;
using Valrarel.Handle;
using Valrarel.Pool;

using Valrarel.Data;

#endregion

namespace Priterix
{
    public class HaltEffectComponent : MonoBehaviour, IEffectHandler
    {
        #region Fields

            /// <summary>
            /// Animator and state pairs that are played both when halting and when resuming.
            /// </summary>
            [SerializeField]
            private AnimatorStateNamePair[] animators_go_to_state_;

            [SerializeField]
            private AnimatorTimeApplierComponent[] animator_time_appliers_;

            [SerializeField]
            private HealthComponent health_component_;

            [SerializeField]
            private HFSMComponent hfsm_;

            [SerializeField]
            private MovementComponent movementComponent;

            /// <summary>
            /// Disabled while halted and enabled again on release.
            /// </summary>
            [SerializeField]
            private List<MonoBehaviour> components_;

            /// <summary>
            /// Disabled when the first halt starts; Halt(false) does not enable them again.
            /// </summary>
            [SerializeField]
            private List<MonoBehaviour> disable_components_;

            [SerializeField]
            private FaceDirectionComponent face_direction_component_;

            [SerializeField]
            private NormalPlayerInputControllerComponent player_input_controller_;

            [SerializeField]
            private SpriteRenderer player_sprite_renderer_;

            [SerializeField]
            private PrefabHandle player_frozen_effect_;

            [SerializeField]
            private PrefabHandle player_corruption_effect_;

            /// <summary>
            /// Pooled visual instance attached for the player; only one is held at a time.
            /// </summary>
            private GameObject player_halt_effect_;

            /// <summary>
            /// When set, InitializeOnCreated replaces the serialized movement and state machine
            /// references with components found on this GameObject.
            /// </summary>
            [SerializeField]
            private bool autoDetectComponents = true;

            // Halt duration modifier

                private IStat halt_duration_multiplier;

            // Halt effect counter

                private int halt_effect_count;

        #endregion

        /// <summary>
        /// Returns 1 when the stat was not found, leaving durations unchanged.
        /// </summary>
        public float GetHaltDurationMultiplier()
        {
            if ( halt_duration_multiplier != null )
            {
                return halt_duration_multiplier.GetValue();
            }

            return 1.0f;
        }

        /// <summary>
        /// Wraps the single receiver in a list for the main overload.
        /// </summary>
        public void InitializeOnCreated( EffectReceiver effect_receiver, StatComponent stats_component )
        {
            List<EffectReceiver> receivers = new List<EffectReceiver>();
            receivers.Add( effect_receiver );

            InitializeOnCreated( receivers, stats_component );
        }

        public void InitializeOnCreated( List<EffectReceiver> effect_receivers, StatComponent stats_component )
        {
            // Starts disabled because enabled marks the halted state; HandleEffectStart halts only
            // while it is false.
            enabled = false;

            for ( int i = 0; i < effect_receivers.Count; ++i )
            {
                effect_receivers[ i ].RegisterEffectHandler( EffectEnum.Halt, this );
            }

            if ( autoDetectComponents == true ) 
            {
                movementComponent = GetComponent<MovementComponent>();
                hfsm_ = GetComponent<HFSMComponent>();
            }

            halt_effect_count = 0;

            // The stat may be null, which GetHaltDurationMultiplier treats as 1.
            halt_duration_multiplier = stats_component.FindStat( StatEnum.HaltDurationModifier );
        }

        #region Halt

            /// <summary>
            /// true freezes and false resumes. Animator states are played and movement speed is
            /// zeroed in both directions, so resuming starts from a standstill.
            /// </summary>
            private void Halt( bool state )
            {
                enabled = state;

                for ( int i = 0; i < animators_go_to_state_.Length; ++i )
                {
                    animators_go_to_state_[ i ].pPair1.Play( animators_go_to_state_[ i ].pPair2 );
                }

                for ( int i = 0; i < animator_time_appliers_.Length; ++i )
                {
                    // A relative speed of 0 freezes animation time, and 1 restores normal speed.
                    animator_time_appliers_[ i ].pRelativeSpeed = state ? 0 : 1;
                }

                for ( int i = 0; i < components_.Count; ++i )
                {
                    components_[ i ].enabled = !state;
                }

                // While locked, SetDirection calls on the facing component are ignored.
                face_direction_component_.SetLock( state );

	            if ( player_input_controller_ != null )
	            {
		            player_input_controller_.enabled = !state;
	            }

                if ( movementComponent != null )
                {
                    movementComponent.SetSpeed( Vector2.zero, false );
                }
            }

        #endregion

        #region IEffectHandler

            /// <summary>
            /// Every start increments the count, but only a start while not halted performs the
            /// halt and chooses a visual.
            /// </summary>
            public void HandleEffectStart( IEffect effect )
            {
                // Increase the effect count.

                    ++halt_effect_count;

                // Set effect duration.
                
                    HaltEffect halt_effect = effect as HaltEffect;
                    // Scales each effect's own duration; for example, a 3 second effect with a
                    // multiplier of 0.5 lasts 1.5 seconds.
                    halt_effect.SetDuration( halt_effect.GetDuration() * GetHaltDurationMultiplier() );

                // When effect is applied for the first time, halt the controller.

                    if ( enabled == false )
                    {
                        // The state machine receives the interruption before the components are
                        // stopped.
                        hfsm_.PushEvent( (int)Priterix_EventsEnum.BEING_INTERRUPTED, null, this );
                        Halt( true );

                        for ( int i = 0; i < disable_components_.Count; ++i )
                        {
                            disable_components_[ i ].enabled = false;
                        }

                        if ( player_input_controller_ != null )
                        {
                            // The tint and visual apply only to entities with a player input
                            // controller, and halt types other than the two checked show none.
                            HaltType halt_type = ((HaltEffect)effect).GetHaltType();

                            if ( halt_type == HaltType.Freez )
                            {
                                PlayerVisualEffect( player_frozen_effect_, new Color( 137.0f / 255.0f, 241.0f / 255.0f, 1.0f ) );
                            }
                            if ( halt_type == HaltType.Corrupt )
                            {
                                PlayerVisualEffect( player_corruption_effect_, new Color( 184.0f / 255.0f, 103.0f / 255.0f, 1.0f ) );
                            }
                        }
                    }
            }

            public void HandleEffectUpdate( IEffect effect )
            {
            }

            /// <summary>
            /// The visual cleanup is checked while enabled is still true, before Halt(false) clears
            /// it, so the order of the two blocks matters.
            /// </summary>
            public void HandleEffectEnd( IEffect effect )
            {
                // Decrement the halt effect counter.

                    --halt_effect_count;

                // Clear the visual effect from the player if set.

                    if ( enabled == true && halt_effect_count == 0 )
                    {
                        if ( player_input_controller_ != null )
                        {
                            player_sprite_renderer_.color = new Color( 1.0f, 1.0f, 1.0f );

                            ObjectPool.sSingleton.ReleaseInstance( player_halt_effect_, false );
                        }
                    }

                // When all effects are ended, release the halt state.

                    if( halt_effect_count == 0 )
                    {
                        // At zero the state machine gets an animation-complete event and the halt
                        // lifts.
                        hfsm_.PushEvent( (int)Priterix_EventsEnum.ANIMATION_COMPLETE, null, this );
                        Halt( false );
                    }
            }

            public void EffectCanceled( IEffect effect )
            {
            }

        #endregion

        /// <summary>
        /// Lifts the halt directly, without changing the counter or pushing a state machine event.
        /// </summary>
        public void DisableHalt()
        {
            Halt( false );
        }

        /// <summary>
        /// Tints the player sprite with the given colour and attaches a pooled instance of the
        /// visual at this object's local origin.
        /// </summary>
        private void PlayerVisualEffect( PrefabHandle visual_effect, Color color )
        {
            player_sprite_renderer_.color = color;

            player_halt_effect_ = visual_effect.AcquireInstance( false );

            player_halt_effect_.transform.SetParent( transform );

            player_halt_effect_.transform.localPosition = new Vector3( 0, 0, 0 );
        }

        #region Pool Handle

            /// <summary>
            /// Restores the white tint for player entities and clears the counter.
            /// </summary>
            private void OnReleaseing_EventHandler( object sender, object parameter )
            {
	            if ( player_input_controller_ != null )
	            {
		            player_sprite_renderer_.color = new Color( 1.0f, 1.0f, 1.0f );
	            }

                halt_effect_count = 0;
            }

        #endregion
    }
}
