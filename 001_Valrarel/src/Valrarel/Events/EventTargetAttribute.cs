using System;
using UnityEngine;

namespace Valrarel.Events
{
    /// <summary>
    /// Attribute that mark the method as target for a uevent caller.
    /// </summary>
    public class EventTargetAttribute : System.Attribute
    {
        public EventTargetAttribute()
        {
        }
    }
}
