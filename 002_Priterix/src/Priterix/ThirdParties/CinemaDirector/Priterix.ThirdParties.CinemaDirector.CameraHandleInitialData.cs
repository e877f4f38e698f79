/*
 * Serializable bundle of a camera handle and four optional curves. CutsceneInitializer evaluates
 * each curve at time 0 and writes the result to the handle's position, size, screen overlay
 * intensity and cinematic border lerp speed before pushing it. Any curve may be left null, and
 * that property is then left unchanged. Every field is set once, either by the inspector or by the
 * constructor, and exposed through getter-only properties.
 */
using Priterix.CameraManager;
using System;
using UnityEngine;
using CinemaDirector;

namespace Priterix.ThirdParties.CinemaDirector
{
    [Serializable]
    public class CameraHandleInitialData
    {
#pragma warning disable 0649 //the private fields assigned via the editor script.
        [SerializeField]
        private CameraManager.CameraHandle handle_;
        [SerializeField]
        private CinemaClipCurve position_curve_;
        [SerializeField]
        private CinemaClipCurve size_curve_;
        [SerializeField]
        private CinemaClipCurve overlay_intensity_curve_;
        [SerializeField]
        private CinemaClipCurve border_lerp_speed_curve_;
#pragma warning restore 0649

        public CameraHandleInitialData(CameraManager.CameraHandle handle, CinemaClipCurve position_curve, CinemaClipCurve size_curve, CinemaClipCurve overlay_intensity_curve, CinemaClipCurve border_lerp_speed_curve)
        {
            handle_ = handle;
            position_curve_ = position_curve;
            size_curve_ = size_curve;
            overlay_intensity_curve_ = overlay_intensity_curve;
            border_lerp_speed_curve_ = border_lerp_speed_curve;
        }

        public CameraHandle pHandle { get { return handle_; } }
        public CinemaClipCurve pPositionCurve { get { return position_curve_; } }
        public CinemaClipCurve pSizeCurve { get { return size_curve_; } }
        public CinemaClipCurve pOverlayIntensityCurve { get { return overlay_intensity_curve_; } }
        public CinemaClipCurve pBorderLerpSpeedCurve { get { return border_lerp_speed_curve_; } }
    }
}
