/*
 * Defines a handle that, while it sits on the time-scale manager's stack, multiplies the scale of
 * each listed time type, plus the stack that combines these handles. Push and Pop forward to the
 * manager's singleton stack and then raise inspector events. Activation, deactivation and use each
 * raise both a C# event and an inspector event. CalculateTargetTimescales walks the stack from a
 * given offset, removes invalid handles, multiplies each valid handle's values into the target
 * array, and stops after the first absolute handle.
 */
using Valrarel.Events;
using Valrarel.Handle;
using UnityEngine;

namespace Priterix.TimeScale
{
    [ExecuteInEditMode]
    public class TimeScaleHandle : ControlHandle
    {
        [SerializeField]
        TimeHandleData[] time_datas_;
        /// <summary>
        /// When true, stack evaluation stops at this handle, so handles past it contribute nothing.
        /// </summary>
        public bool pAbsolute { get => absolute_; }
        [SerializeField]
        bool absolute_ = true;

        public TimeHandleData[] pTimeDatas { get => time_datas_; }

        [Space]
        [SerializeField][ValrarelEvent(typeof(TimeScaleHandle), "sender")] ValrarelEvent on_activated_;
        [SerializeField][ValrarelEvent(typeof(TimeScaleHandle), "sender")] ValrarelEvent on_deactivated_;
        [SerializeField][ValrarelEvent(typeof(TimeScaleHandle), "sender")] ValrarelEvent on_used_;
        [SerializeField][ValrarelEvent(typeof(TimeScaleHandle), "sender")] ValrarelEvent on_pushed_;
        [SerializeField][ValrarelEvent(typeof(TimeScaleHandle), "sender")] ValrarelEvent on_popped_;

        public event TimeScaleEventDelegate OnActivated;
        public event TimeScaleEventDelegate OnDeactivated;
        public event TimeScaleEventDelegate OnUsed;

        public override void Activated()
        {
            if(OnActivated != null)
            {
                OnActivated(this);
            }

            on_activated_.InvokeEvent(this, this);
        }

        public override void Deactivated()
        {
            if (OnDeactivated != null)
            {
                OnDeactivated(this);
            }
            on_deactivated_.InvokeEvent(this, this);
        }

        public override void Used()
        {
            if (OnUsed != null)
            {
                OnUsed(this);
            }
            on_used_.InvokeEvent(this, this);
        }

        public override void Push()
        {
            // When no manager exists, an error is logged instead of pushing, but the pushed event
            // still fires.
            DoThisOnCameraHandle((manager, handle) =>
            {
                manager.pHandleStack.PushHandle(handle);
            });
            on_pushed_.InvokeEvent(this, this);
        }

        public override void Pop()
        {
            DoThisOnCameraHandle((manager, handle) =>
            {
                manager.pHandleStack.PopHandle(handle);
            });
            on_popped_.InvokeEvent(this, this);
        }

        public void CloneFromHandle(TimeScaleHandle source)
        {
            // Each entry is copied into a new TimeHandleData, so editing the clone's values leaves
            // the source untouched. The events and the absolute flag are not copied.
            time_datas_ = new TimeHandleData[source.time_datas_.Length];
            for (int i = 0; i < time_datas_.Length; i++)
            {
                time_datas_[i] = new TimeHandleData(source.time_datas_[i]);
            }
        }

        void DoThisOnCameraHandle(System.Action<TimeScaleManagerComponent, TimeScaleHandle> action)
        {
            if (TimeScaleManagerComponent.sSingleton != null)
                action(TimeScaleManagerComponent.sSingleton, this);
            else
                Debug.LogError("No time scale manager in scene!", this);
        }
    }

    [System.Serializable]
    public class TimeHandleData
    {
        public TimeType time_type_;
        /// <summary>
        /// Defaults to 1, the multiplicative identity, so a fresh entry leaves its time type
        /// unchanged.
        /// </summary>
        public float value_ = 1.0f;

        public TimeHandleData(TimeHandleData source)
            : this(source.time_type_, source.value_)
        {
        }

        public TimeHandleData(TimeType time_type, float value)
        {
            time_type_ = time_type;
            value_ = value;
        }
    }

    public class TimeScaleHandleStack : ControlHandleStack<TimeScaleHandle>
    {
        public void CalculateTargetTimescales(int offset, float[] target_timescales)
        {
            // Pre-decrement so that the loop's first increment lands on the given offset.
            offset--;
            TimeScaleHandle handle = null;
            // The loop stops right after the first absolute handle has been applied.
            do
            {
                offset++;
                handle = GetHandleNoCheck(offset);
                if (!IsHandleValid(handle))
                {
                    RemoveHandleAtOffset(offset);
                    // This decrement cancels the next increment, so the same offset is read again
                    // after the removal.
                    offset--;
                }
                else
                {
                    ApplyHandle(handle, target_timescales);
                }
            }
            while (!handle.pAbsolute);
        }

        void ApplyHandle(TimeScaleHandle handle, float[] target_timescales)
        {
            for (int i = 0; i < handle.pTimeDatas.Length; i++)
            {
                // Multiplies into the slot indexed by the time type's integer value. For example,
                // a slot starting at 1.0 with handles of 0.5 and 0.2 ends at 0.1.
                target_timescales[((int)handle.pTimeDatas[i].time_type_)] *= handle.pTimeDatas[i].value_;
            }
        }
    }
}
