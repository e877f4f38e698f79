/*
 * Holds one set of home scene values as a control handle: door state, overlay and wall opacity,
 * day time and three floor opacities. The handle is pushed onto or popped from the home objects
 * manager's handle stack. Push and Pop reach that stack through
 * HomeManager.sSingleton.pObjectsManager, and log an error instead of acting when either is
 * missing. The Clone methods overwrite the values from another handle, or from what
 * ManorComponent.sSingleton reports through its GetLast methods.
 */
using System;
using Valrarel.Handle;
using UnityEngine;
using Priterix.Narrative;
using Priterix.Sound;

namespace Priterix.Home
{
    /// <summary>
    /// Home objects settings handle
    /// </summary>
    public class ManorManagerHandle : ControlHandle
	{
        [SerializeField]
        bool is_home_door_open_;
        [SerializeField]
        float home_overlay_opacity_;
        [SerializeField]
        float outdoor_wall_upper_opacity_;
        /// <summary>
        /// The light blending that reads this treats 0 as day and 1 as night. Unlike the opacities
        /// below, it has no Range attribute.
        /// </summary>
        [SerializeField]
        float day_time_;

        public bool pIsHomeDoorOpen { get { return is_home_door_open_; } }
        public float pHomeOverlayOpacity { get { return home_overlay_opacity_; } }
        public float pOutdoorWallUpperOpacity { get { return
                    outdoor_wall_upper_opacity_; } }
        public float pDayTime { get { return day_time_; } }

        /// <summary>
        /// Range only limits the inspector slider; the setter below stores any value unchanged.
        /// </summary>
        [SerializeField, Range(0.0f, 1.0f)]
        float house_general_opacity_;

        public float pHouseGeneralOpacity
        {
            get { return house_general_opacity_; }
            set { house_general_opacity_ = value; }
        }

        [SerializeField, Range(0.0f, 1.0f)]
        float stairs_opacity_;

        public float pStairsOpacity
        {
            get { return stairs_opacity_; }
            set { stairs_opacity_ = value; }
        }

        [SerializeField, Range(0.0f, 1.0f)]
        float den_opacity_;

        public float pDenOpacity
        {
            get { return den_opacity_; }
            set { den_opacity_ = value; }
        }

        public ManorManagerHandle() : base()
        {
            day_time_ = 0.0f;
        }

        public override void Activated() { }
        public override void Deactivated() { }
        public override void Used() { }
        public override void Push()
        {
            DoThisOnCameraHandle(stack => stack.PushHandle(this));
        }
        public override void Pop()
        {
            DoThisOnCameraHandle(stack => stack.PopHandle(this));
        }
        /// <summary>
        /// Both the HomeManager singleton and its objects manager's stack must exist. Otherwise the
        /// action is skipped and an error naming this handle is logged.
        /// </summary>
        void DoThisOnCameraHandle(Action<ControlHandleStack<ManorManagerHandle>> action)
        {
            ManorComponent manager = null;
            HomeManager manager_go = HomeManager.sSingleton;

            if (manager_go != null)
            {
                manager = manager_go.pObjectsManager;
            }

            if (manager != null && manager.pControlHandleStack != null)
            {
                action(manager.pControlHandleStack);
            }
            else
            {
                Debug.LogError("No home objects manager in scene!", this);
            }
        }

        /// <summary>
        /// Copies every value except outdoor_wall_upper_opacity_, which keeps its current value.
        /// </summary>
        public void CloneFrom(ManorManagerHandle source)
        {
            is_home_door_open_ = source.is_home_door_open_;
            home_overlay_opacity_ = source.home_overlay_opacity_;
            day_time_ = source.day_time_;
            house_general_opacity_ = source.house_general_opacity_;
            stairs_opacity_ = source.stairs_opacity_;
            den_opacity_ = source.den_opacity_;
        }
        /// <summary>
        /// Copies all seven values, including the outdoor wall opacity.
        /// </summary>
        public void CloneFromHandle(ManorManagerHandle source)
        {
            is_home_door_open_ = source.is_home_door_open_;
            home_overlay_opacity_ = source.home_overlay_opacity_;
            outdoor_wall_upper_opacity_ = source.outdoor_wall_upper_opacity_;
            day_time_ = source.day_time_;
            house_general_opacity_ = source.house_general_opacity_;
            stairs_opacity_ = source.stairs_opacity_;
            den_opacity_ = source.den_opacity_;
        }
        public void CloneFromManager()
        {
            // Needs ManorComponent.sSingleton to be set. The outdoor wall opacity is not read from
            // the manager and stays as it was.
            ManorComponent manager = ManorComponent.sSingleton;
            is_home_door_open_ = manager.GetLastIsHomeDoorOpen();
            home_overlay_opacity_ = manager.GetLastHomeOverlayOpacity();
            day_time_ = manager.GetLastDayTime();
            house_general_opacity_ = manager.GetLastHouseGeneralOpacity();
            stairs_opacity_ = manager.GetLastStairsOpacity();
            den_opacity_ = manager.GetLastDenOpacity();
        }
    }
}
