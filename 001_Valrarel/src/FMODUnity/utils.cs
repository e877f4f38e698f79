/*
 * Helper types for FMOD Studio use in Unity: two empty attribute markers, a serializable name and
 * value pair, and OneshotList. OneshotList keeps event instances added by callers. Update frees
 * the ones that have stopped and moves the rest to one 3D position. StopAll stops and frees every
 * instance and empties the list.
 */
namespace FMODUnity
{
    using System;
    using System.Collections.Generic;
    using FMOD;
    using FMOD.Studio;
    using UnityEngine;

    public class BankRefAttribute : PropertyAttribute { }
    public class EventRefAttribute : PropertyAttribute { }

    [System.Serializable]
    public class ParamRef
    {
        public string Name;
        public float Value;
    }

    public class OneshotList
    {
        List<EventInstance> instances = new List<EventInstance>();

        public void Add(EventInstance instance)
        {
            instances.Add(instance);
        }

        public void Update(ATTRIBUTES_3D attributes)
        {
            // One state variable is shared by every call of the FindAll lambda; each call
            // overwrites it just before reading it.
            PLAYBACK_STATE state;
            var stoppedInstances = instances.FindAll(x =>
            {
                x.getPlaybackState(out state);
                return state == PLAYBACK_STATE.STOPPED;
            });
            foreach (EventInstance instance in stoppedInstances)
            {
                // Stopped instances are released but not yet removed here; the RemoveAll below
                // drops every handle that no longer reports itself valid.
                instance.release();
            }
            instances.RemoveAll(x => !x.isValid());
            foreach (EventInstance instance in instances)
            {
                // Only the instances left after the removal get the new 3D attributes.
                instance.set3DAttributes(attributes);
            }
        }

        public void SetParameterValue(string name, float value)
        {
            foreach (EventInstance instance in instances)
            {
                instance.setParameterValue(name, value);
            }
        }

        public void StopAll(FMOD.Studio.STOP_MODE stopMode)
        {
            foreach (EventInstance instance in instances)
            {
                // Each instance is stopped and then released. The list is cleared afterwards, so
                // none of these handles is touched again.
                instance.stop(stopMode);
                instance.release();
            }
            instances.Clear();
        }
    }
}
