/*
 * Turns a 2D facing vector into a discrete facing direction in two-, four- or eight-direction
 * mode. Separate enter and exit angles stop a vector near a boundary from flipping the result back
 * and forth. SetDirection stores the vector, clears the per-mode cached results and recomputes the
 * direction for the configured mode. Each cache is refilled lazily from its own previous value,
 * and that previous value is what the hysteresis compares against. On a change of direction, or on
 * the first call after Awake, it may turn the body to face left or right, raises
 * OnDirectionChanged, then forwards the same vector to child components.
 */
#pragma warning disable 0067, 0168
#region Using Derective

using System;
using System.Collections.Generic;

using UnityEngine;

#endregion

namespace Priterix
{
    public class FaceDirectionComponent : MonoBehaviour 
    {
        #region Fields

            /// <summary>
            /// Transform turned by SetDirection: rotated 180 degrees about Y for left-facing
            /// results and reset to identity otherwise, and only when set_face_direction_rotation_
            /// is set.
            /// </summary>
            [SerializeField]
            private Transform body_;

            #region Direction 8

                /// <summary>
                /// Threshold angles are in degrees from the horizontal, and each has a matching _m_
                /// slope field filled by UpdateThresholdMs. diagonal_to_up is the angle a side or
                /// diagonal result must exceed to become Up or Down.
                /// </summary>
                [SerializeField]
                private float direction8_diagonal_to_up_threshold_angle_;

                /// <summary>
                /// Tangent of the angle above; it matches the angle only after UpdateThresholdMs
                /// has run.
                /// </summary>
                private float direction8_diagonal_to_up_threshold_m_;

                [SerializeField]
                private float direction8_up_to_diagonal_threshold_angle_;

                private float direction8_up_to_diagonal_threshold_m_;

                [SerializeField]
                private float direction8_diagonal_to_side_threshold_angle_;

                private float direction8_diagonal_to_side_threshold_m_;

                [SerializeField]
                private float direction8_side_to_diagonal_threshold_angle_;

                private float direction8_side_to_diagonal_threshold_m_;

            #endregion

            #region Direction 4

                /// <summary>
                /// Four-direction thresholds: a Left/Right result becomes Up/Down only above
                /// side_to_up (60 degrees by default). An Up/Down result becomes Left/Right only
                /// below up_to_side (57.5 degrees), leaving a band where the previous result is
                /// kept.
                /// </summary>
                [SerializeField]
                private float direction4_side_to_up_threshold_angle_;

                private float direction4_side_to_up_threshold_m_;

                [SerializeField]
                private float direction4_up_to_side_threshold_angle_;

                private float direction4_up_to_side_threshold_m_;

            #endregion

            #region Children

                /// <summary>
                /// Each child gets the same vector from every SetDirection call that passes this
                /// component's lock and change check. Children apply their own lock, mode and
                /// thresholds.
                /// </summary>
                [SerializeField]
                private List<FaceDirectionComponent> children_;

            #endregion

            /// <summary>
            /// Mode used by the parameterless queries and by SetDirection. ComponentMode passed as
            /// an argument means use this value; if this value is itself ComponentMode, the queries
            /// throw.
            /// </summary>
            [SerializeField]
            protected FaceDirectionMode mode_;

            /// <summary>
            /// When false, SetDirection neither rotates body_ nor updates pIsMirrored, but still
            /// raises the event and updates children.
            /// </summary>
            [SerializeField]
            private bool set_face_direction_rotation_;

            /// <summary>
            /// Cleared in Awake, so the first SetDirection call applies rotation and raises
            /// OnDirectionChanged even when the direction has not changed.
            /// </summary>
            private bool is_initialized_;

            #region Current Direction

                /// <summary>
                /// Per-mode cache: the valid flag says whether direction_N_ matches
                /// pDirectionVector. The stored direction also serves as the previous result that
                /// GetDirectionN compares against, so invalidation keeps it rather than resetting
                /// it.
                /// </summary>
                private bool is_direction_2_valid_;

                private Valrarel.DirectionEnum direction_2_;

                private bool is_direction_4_valid_;

                private Valrarel.DirectionEnum direction_4_;

                private bool is_direction_8_valid_;

                private Valrarel.DirectionEnum direction_8_;

            #endregion

            /// <summary>
            /// While set, SetDirection returns at once and leaves the vector, caches, rotation and
            /// children as they are.
            /// </summary>
            private bool is_locked_;

        #endregion

        /// <summary>
        /// Defaults apply before serialized values are loaded, so the slopes derived here are
        /// recomputed in Awake and OnValidate to follow loaded or edited angles.
        /// </summary>
        public FaceDirectionComponent()
        {
            mode_ = FaceDirectionMode.TwoDirection;

            direction8_diagonal_to_side_threshold_angle_ = 20.0f;
            direction8_side_to_diagonal_threshold_angle_ = 22.5f;
            direction8_diagonal_to_up_threshold_angle_ = 67.5f;
            direction8_up_to_diagonal_threshold_angle_ = 65.0f;

            direction4_up_to_side_threshold_angle_ = 57.5f;
            direction4_side_to_up_threshold_angle_ = 60.0f;

            set_face_direction_rotation_ = true;

            UpdateThresholdMs();
        }

        #region Events

            public event FaceDirectionDelegate OnDirectionChanged;

        #endregion

        #region Unity

            /// <summary>
            /// Keeps the slope fields in step with angles edited in the inspector.
            /// </summary>
            private void OnValidate()
            {
                UpdateThresholdMs();
            }

        #endregion

        #region Unity GameObject Components

            public Transform pBody
            {
                get { return body_; }
                set { body_ = value; }
            }

        #endregion

        #region Threshold

            /// <summary>
            /// Converts each angle from degrees to radians and stores its tangent as sin/cos, so
            /// classifiers compare |y/x| without trigonometry per call. With the defaults, 67.5
            /// gives about 2.414, 65 about 2.145, 22.5 about 0.414, 20 about 0.364, 60 about 1.732
            /// and 57.5 about 1.570.
            /// </summary>
            private void UpdateThresholdMs()
            {
                float direction8_diagonal_to_up_threshold_slope_angle_radian = direction8_diagonal_to_up_threshold_angle_ * Mathf.Deg2Rad;
                float sin = Mathf.Sin( direction8_diagonal_to_up_threshold_slope_angle_radian );
                float cos = Mathf.Cos( direction8_diagonal_to_up_threshold_slope_angle_radian );

                direction8_diagonal_to_up_threshold_m_ = sin / cos;

                float direction8_up_to_diagonal_threshold_slope_angle_radian = direction8_up_to_diagonal_threshold_angle_ * Mathf.Deg2Rad;
                sin = Mathf.Sin( direction8_up_to_diagonal_threshold_slope_angle_radian );
                cos = Mathf.Cos( direction8_up_to_diagonal_threshold_slope_angle_radian );

                direction8_up_to_diagonal_threshold_m_ = sin / cos;

                float direction8_diagonal_to_side_threshold_slope_angle_radian = direction8_diagonal_to_side_threshold_angle_ * Mathf.Deg2Rad;
                sin = Mathf.Sin( direction8_diagonal_to_side_threshold_slope_angle_radian );
                cos = Mathf.Cos( direction8_diagonal_to_side_threshold_slope_angle_radian );

                direction8_diagonal_to_side_threshold_m_ = sin / cos;

                float direction8_side_to_diagonal_threshold_slope_angle_radian = direction8_side_to_diagonal_threshold_angle_ * Mathf.Deg2Rad;
                sin = Mathf.Sin( direction8_side_to_diagonal_threshold_slope_angle_radian );
                cos = Mathf.Cos( direction8_side_to_diagonal_threshold_slope_angle_radian );

                direction8_side_to_diagonal_threshold_m_ = sin / cos;

                float direction4_up_to_side_threshold_slope_angle_radian = direction4_up_to_side_threshold_angle_ * Mathf.Deg2Rad;
                sin = Mathf.Sin( direction4_up_to_side_threshold_slope_angle_radian );
                cos = Mathf.Cos( direction4_up_to_side_threshold_slope_angle_radian );

                direction4_up_to_side_threshold_m_ = sin / cos;

                float direction4_side_to_up_threshold_slope_angle_radian = direction4_side_to_up_threshold_angle_ * Mathf.Deg2Rad;
                sin = Mathf.Sin( direction4_side_to_up_threshold_slope_angle_radian );
                cos = Mathf.Cos( direction4_side_to_up_threshold_slope_angle_radian );

                direction4_side_to_up_threshold_m_ = sin / cos;
            }

        #endregion

        #region Properties

            public FaceDirectionMode pMode 
            {
                get { return mode_; }
                set { mode_ = value; }
            }

            /// <summary>
            /// Last vector accepted by SetDirection; it starts as zero.
            /// </summary>
            public Vector2 pDirectionVector { get; private set; }

            /// <summary>
            /// Set to true after a left-facing result and false after the others, but only while
            /// rotation is applied.
            /// </summary>
            public bool pIsMirrored { get; private set; }

        #endregion

        public Valrarel.DirectionEnum GetCurrentDirection()
        {
            return GetCurrentDirection( mode_ );
        }

        /// <summary>
        /// Dispatches to the cached getter for the requested mode, resolving ComponentMode to mode_
        /// through the parameterless overload. Any other value, or ComponentMode when mode_ is also
        /// ComponentMode, throws ArgumentOutOfRangeException.
        /// </summary>
        public Valrarel.DirectionEnum GetCurrentDirection( FaceDirectionMode face_direction_mode )
        {
            if ( face_direction_mode == FaceDirectionMode.ComponentMode && mode_ != FaceDirectionMode.ComponentMode )
            {
                return GetCurrentDirection();
            }

            if ( face_direction_mode == FaceDirectionMode.TwoDirection )
            {
                return GetDirection2();
            }

            if ( face_direction_mode == FaceDirectionMode.FourDirection )
            {
                return GetDirection4();
            }

            if ( face_direction_mode == FaceDirectionMode.EightDirection )
            {
                return GetDirection8();
            }

            throw new ArgumentOutOfRangeException( "face_direction_mode" );
        }

        /// <summary>
        /// Classifies an arbitrary vector with this component's mode, using the cached current
        /// direction as the previous result. pDirectionVector is left unchanged, though reading the
        /// current direction may refill a cache.
        /// </summary>
        public Valrarel.DirectionEnum GetDirection( Vector2 vector )
        {
            return GetDirection( mode_, GetCurrentDirection( mode_ ), vector );
        }

        /// <summary>
        /// Classifies without touching the caches for the given previous direction. ComponentMode
        /// reroutes through GetDirection(vector), which ignores the supplied current_direction.
        /// </summary>
        public Valrarel.DirectionEnum GetDirection( FaceDirectionMode face_direction_mode, Valrarel.DirectionEnum current_direction, Vector2 vector )
        {
            if ( face_direction_mode == FaceDirectionMode.ComponentMode && mode_ != FaceDirectionMode.ComponentMode )
            {
                return GetDirection( vector );
            }

            if ( face_direction_mode == FaceDirectionMode.TwoDirection )
            {
                return GetDirection2( current_direction, vector );
            }

            if ( face_direction_mode == FaceDirectionMode.FourDirection )
            {
                return GetDirection4( current_direction, vector );
            }

            if ( face_direction_mode == FaceDirectionMode.EightDirection )
            {
                return GetDirection8( current_direction, vector );
            }

            throw new ArgumentOutOfRangeException( "face_direction_mode" );
        }

        /// <summary>
        /// Only clears the flags; the stored directions stay as previous results. A mode not
        /// queried for several SetDirection calls therefore compares against its last computed
        /// result, not the one for the prior vector.
        /// </summary>
        private void InvalidateDirections()
        {
            is_direction_2_valid_ = false;
            is_direction_4_valid_ = false;
            is_direction_8_valid_ = false;
        }

        #region 2 direction

            private void UpdateDirection2()
            {
                direction_2_ = GetDirection2( direction_2_, pDirectionVector );

                is_direction_2_valid_ = true;
            }

            /// <summary>
            /// Only the sign of x matters: x &gt; 0 gives Right, and x == 0, including the zero
            /// vector, gives Left. current_direction is ignored, so this mode has no hysteresis.
            /// </summary>
            public Valrarel.DirectionEnum GetDirection2( Valrarel.DirectionEnum current_direction, Vector2 vector )
            {
                if ( vector.x > 0.0f )
                {
                    return Valrarel.DirectionEnum.Right;
                }

                return Valrarel.DirectionEnum.Left;
            }

            /// <summary>
            /// Lazy getter: recomputes from pDirectionVector only after InvalidateDirections has
            /// cleared the flag; the four- and eight-direction getters follow the same pattern.
            /// </summary>
            public Valrarel.DirectionEnum GetDirection2()
            {
                if ( is_direction_2_valid_ == false )
                {
                    UpdateDirection2();
                }

                return direction_2_;
            }

        #endregion

        #region 4 direction

            private void UpdateDirection4()
            {
                direction_4_ = GetDirection4( direction_4_, pDirectionVector );

                is_direction_4_valid_ = true;
            }

            /// <summary>
            /// Picks a threshold from the previous direction and compares |y/x| with it. With
            /// defaults and previous Right, a vector at 58 degrees (|y/x| about 1.60) is below
            /// 1.732 and stays Right. With previous Up, the same vector is above 1.570 and stays
            /// Up. A diagonal previous direction throws.
            /// </summary>
            public Valrarel.DirectionEnum GetDirection4( Valrarel.DirectionEnum current_direction, Vector2 vector )
            {
                // x == 0 gives an infinite gradient, which classifies as Up or Down. The zero
                // vector gives NaN, every comparison fails, and the result is Down.
                float gradient = vector.y / vector.x;
                float abs_gradient = Mathf.Abs( gradient );

                float threshold = 0.0f;

                switch ( current_direction )
                {
                    case Valrarel.DirectionEnum.Left:
                    case Valrarel.DirectionEnum.Right:
                        threshold = direction4_side_to_up_threshold_m_;
                        break;

                    case Valrarel.DirectionEnum.Up:
                    case Valrarel.DirectionEnum.Down:
                        threshold = direction4_up_to_side_threshold_m_;
                        break;

                    default:
                        throw new ArgumentOutOfRangeException( "current_direction" );
                }

                if ( abs_gradient < threshold )
                {
                    if ( vector.x > 0.0f )
                    {
                        return Valrarel.DirectionEnum.Right;
                    }

                    return Valrarel.DirectionEnum.Left;
                }
                else
                {
                    if ( vector.y > 0.0f )
                    {
                        return Valrarel.DirectionEnum.Up;
                    }

                    return Valrarel.DirectionEnum.Down;
                }
            }

            public Valrarel.DirectionEnum GetDirection4()
            {
                if ( is_direction_4_valid_ == false )
                {
                    UpdateDirection4();
                }

                return direction_4_;
            }

        #endregion

        #region 8 direction

            private void UpdateDirection8()
            {
                direction_8_ = GetDirection8( direction_8_, pDirectionVector );

                is_direction_8_valid_ = true;
            }

            /// <summary>
            /// Splits |y/x| into three bands: above threshold is Up/Down, below diagonal_threshold
            /// is Left/Right, and between is the diagonal of the vector's quadrant. With defaults,
            /// a side result turns diagonal only above 22.5 degrees. An up/down result turns
            /// diagonal only below 65, and a diagonal leaves only past 67.5 or below 20.
            /// </summary>
            public Valrarel.DirectionEnum GetDirection8( Valrarel.DirectionEnum current_direction, Vector2 vector )
            {
                float gradient = vector.y / vector.x;
                float abs_gradient = Mathf.Abs( gradient );

                float threshold = 0.0f;
                float diagonal_threshold = 0.0f;

                // With previous UpRight, a vector at 66 degrees (|y/x| about 2.246) is neither
                // above 2.414 nor below 0.364, so it stays diagonal. With previous Up, the same
                // vector is above 2.145 and stays Up.
                switch ( current_direction )
                {
                    case Valrarel.DirectionEnum.Left:
                    case Valrarel.DirectionEnum.Right:
                        diagonal_threshold = direction8_side_to_diagonal_threshold_m_;
                        threshold = direction8_diagonal_to_up_threshold_m_;
                        break;

                    case Valrarel.DirectionEnum.Up:
                    case Valrarel.DirectionEnum.Down:
                        diagonal_threshold = direction8_diagonal_to_side_threshold_m_;
                        threshold = direction8_up_to_diagonal_threshold_m_;
                        break;

                    case Valrarel.DirectionEnum.UpRight:
                    case Valrarel.DirectionEnum.DownRight:
                    case Valrarel.DirectionEnum.UpLeft:
                    case Valrarel.DirectionEnum.DownLeft:
                        diagonal_threshold = direction8_diagonal_to_side_threshold_m_;
                        threshold = direction8_diagonal_to_up_threshold_m_;
                        break;

                    default:
                        throw new ArgumentOutOfRangeException( "current_direction" );
                }

                // The zero vector yields NaN, fails both comparisons and falls to the diagonal
                // branch, giving DownLeft. For a non-zero x, y == 0 gives gradient 0 and a side
                // result.
                if ( abs_gradient > threshold )
                {
                    if ( vector.y > 0.0f )
                    {
                        return Valrarel.DirectionEnum.Up;
                    }

                    return Valrarel.DirectionEnum.Down;
                }
                else if ( abs_gradient < diagonal_threshold )
                {
                    if ( vector.x > 0.0f )
                    {
                        return Valrarel.DirectionEnum.Right;
                    }

                    return Valrarel.DirectionEnum.Left;
                }
                else
                {
                    // The signs pick the quadrant; an exact zero counts as the negative side (Left
                    // or Down).
                    if ( vector.x > 0.0f )
                    {
                        if ( vector.y > 0.0f )
                        {
                            return Valrarel.DirectionEnum.UpRight;
                        }
                        else
                        {
                            return Valrarel.DirectionEnum.DownRight;
                        }
                    }
                    else
                    {
                        if ( vector.y > 0.0f )
                        {
                            return Valrarel.DirectionEnum.UpLeft;
                        }
                        else
                        {
                            return Valrarel.DirectionEnum.DownLeft;
                        }
                    }
                }
            }

            public Valrarel.DirectionEnum GetDirection8()
            {
                if ( is_direction_8_valid_ == false )
                {
                    UpdateDirection8();
                }

                return direction_8_;
            }

        #endregion

        /// <summary>
        /// Passes this component as the sender; nothing is raised without a subscriber.
        /// </summary>
        private void RaiseOnDirectionChanged()
        {
            if ( OnDirectionChanged != null )
            {
                OnDirectionChanged( this );
            }
        }

        public void Lock()
        {
            is_locked_ = true;
        }

        public void Unlock()
        {
            is_locked_ = false;
        }

        /// <summary>
        /// HaltEffectComponent uses this to freeze facing while halted.
        /// </summary>
        public void SetLock( bool state )
        {
            is_locked_ = state;
        }

        #region Unity

            /// <summary>
            /// Resets the first-call flag and derives slopes again from the deserialized angles.
            /// </summary>
            private void Awake()
            {
                is_initialized_ = false;

                UpdateThresholdMs();
            }

        #endregion

        /// <summary>
        /// The order matters. The old direction is read, which refills its cache, before
        /// pDirectionVector changes. Only after the caches are cleared is the new direction
        /// computed, so the new result uses the old one as its hysteresis reference.
        /// </summary>
        public void SetDirection( Vector2 direction )
        {
            if ( is_locked_ )
            {
                return;
            }

            // Uses Vector2 inequality; an unchanged vector on an initialized component returns
            // without reaching the children.
            bool is_updated = pDirectionVector != direction;

            if ( is_initialized_ == false || is_updated )
            {
                Valrarel.DirectionEnum current_direction = GetCurrentDirection();

                pDirectionVector = direction;

                InvalidateDirections();

                Valrarel.DirectionEnum new_direction = GetCurrentDirection();

                // A new vector whose discrete direction is unchanged skips rotation and the event,
                // but it still reaches the children below.
                if ( is_initialized_ == false || new_direction != current_direction )
                {
                    // Right, up and down results reset rotation to identity, and left-facing
                    // results turn 180 degrees about Y. Any other enum value matches no case and
                    // leaves the rotation and pIsMirrored as they were.
                    if ( set_face_direction_rotation_ )
                    {
                        switch ( new_direction )
                        {
                            case Valrarel.DirectionEnum.Up:
                            case Valrarel.DirectionEnum.Down:
                            case Valrarel.DirectionEnum.Right:
                            case Valrarel.DirectionEnum.DownRight:
                            case Valrarel.DirectionEnum.UpRight:
                                body_.rotation = Quaternion.Euler( 0.0f, 0.0f, 0.0f );
                                pIsMirrored = false;
                                break;

                            case Valrarel.DirectionEnum.Left:
                            case Valrarel.DirectionEnum.DownLeft:
                            case Valrarel.DirectionEnum.UpLeft:
                                body_.rotation = Quaternion.Euler( 0.0f, 180.0f, 0.0f );
                                pIsMirrored = true;
                                break;
                        }
                    }

                    is_initialized_ = true;

                    RaiseOnDirectionChanged();
                }

                // Children receive the raw vector, not the classified direction.
                for ( int i = 0; i < children_.Count; ++i )
                {
                    children_[ i ].SetDirection( direction );
                }
            }
        }

        /// <summary>
        /// Returns degrees from the positive x axis, counterclockwise positive. Diagonals use the
        /// mean of the four eight-direction angles: with defaults (65 + 67.5 + 22.5 + 20) / 4 =
        /// 43.75, so UpLeft is 136.25, DownRight -43.75 and DownLeft 223.75. Other values throw.
        /// </summary>
        public float GetAxisAngle( Valrarel.DirectionEnum axis )
        {
            switch ( axis )
            {
                case Valrarel.DirectionEnum.Right:
                    return 0.0f;

                case Valrarel.DirectionEnum.Left:
                    return 180.0f;

                case Valrarel.DirectionEnum.Up:
                    return 90.0f;

                case Valrarel.DirectionEnum.Down:
                    return -90.0f;

                case Valrarel.DirectionEnum.UpRight:
                {
                    return ( direction8_up_to_diagonal_threshold_angle_ + direction8_diagonal_to_up_threshold_angle_ + direction8_side_to_diagonal_threshold_angle_ + direction8_diagonal_to_side_threshold_angle_ ) / 4.0f;
                }

                case Valrarel.DirectionEnum.UpLeft:
                {
                    return 180.0f - ( direction8_up_to_diagonal_threshold_angle_ + direction8_diagonal_to_up_threshold_angle_ + direction8_side_to_diagonal_threshold_angle_ + direction8_diagonal_to_side_threshold_angle_ ) / 4.0f;
                }
                    

                case Valrarel.DirectionEnum.DownRight:
                {
                    return -( direction8_up_to_diagonal_threshold_angle_ + direction8_diagonal_to_up_threshold_angle_ + direction8_side_to_diagonal_threshold_angle_ + direction8_diagonal_to_side_threshold_angle_ ) / 4.0f;
                }

                case Valrarel.DirectionEnum.DownLeft:
                {
                    return 180.0f + ( direction8_up_to_diagonal_threshold_angle_ + direction8_diagonal_to_up_threshold_angle_ + direction8_side_to_diagonal_threshold_angle_ + direction8_diagonal_to_side_threshold_angle_ ) / 4.0f;
                }
            }

            throw new ArgumentOutOfRangeException( "axis" );
        }

        /// <summary>
        /// Angle for the configured mode's current direction; it throws under the same conditions
        /// as GetCurrentDirection.
        /// </summary>
        public float GetCurrentAxisAngle()
        {
            return GetAxisAngle( GetCurrentDirection() );
        }
    }
}
