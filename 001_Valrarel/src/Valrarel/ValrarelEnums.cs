/*
 * Shared option lists for when a component activates, which way an animation or movement faces,
 * and what stage a fade is in.
 */
using Valrarel.Utilities;
using UnityEngine;

namespace Valrarel
{
    /// <summary>
    /// Values are numbered from zero in the order listed, so reordering changes any stored integer
    /// value.
    /// </summary>
    public enum ActivationModeEnum
    {
        AtAwake,
        AtStart,
        Manual,
    }

    public enum AnimationDirectionEnum
    {
        Up,
        Side,
        Down,
        SideUp,
        SideDown
    }

    public enum DirectionEnum
    {
        Up,
        Down,
        Left,
        Right,
        UpLeft,
        UpRight,
        DownLeft,
        DownRight,
        None
    }

    public enum FadeStateEnum
    {
        FadeIn,
        FadeOut,
        In,
        Out
    }

    public enum TwoDirectionEnum
    {
        Left,
        Right
    }
}
