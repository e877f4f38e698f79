using Valrarel.Utilities;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Valrarel.Events
{
    /// <summary>
    /// Class used for event dispatching. The main difference between this class and normal .net 
    /// event is that, the target could exist on a component. So, Valrarel events could represent a 'black box' of 
    /// event.
    /// </summary>
    [Serializable]
    public class ValrarelEvent
    {
        #region Fields
        [SerializeField]
        private List<ValrarelEventTarget> targets_;

        #endregion

        #region Constructors
        public ValrarelEvent()
        {
            targets_ = new List<ValrarelEventTarget>();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Get and set all targets.
        /// </summary>
        public List<ValrarelEventTarget> pTargets
        {
            get
            {
                return targets_;
            }
            set
            {
                targets_ = value;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Add a new target.
        /// </summary>
        public void AddTarget(ValrarelEventTarget target)
        {
            if (targets_ == null)
            {
                targets_ = new List<ValrarelEventTarget>();
            }
            targets_.Add(target);
        }
        /// <summary>
        /// Remove all targets that satisfies the predicate.
        /// </summary>
        public void RemoveTargets(Predicate<ValrarelEventTarget> predicate)
        {
            for (int target_index = targets_.Count - 1; target_index >= 0; target_index--)
            {
                if (predicate(targets_[target_index]))
                {
                    targets_.RemoveAt(target_index);
                }
            }
        }
        /// <summary>
        /// Clear all targets.
        /// </summary>
        public void ClearTargets()
        {
            targets_.Clear();
        }

        /// <summary>
        /// Invoke this event.
        /// </summary>
        /// <param name="owner">The owner.</param>
        /// <param name="parameters">Arguments that should match type setting up in the inspector.</param>
        public void InvokeEvent(MonoBehaviour owner, params object[] parameters)
        {
            for(int target_index = 0; target_index < targets_.Count; target_index++)
            {
                var target = targets_[target_index];
                if (target == null)
                {
                    if (owner == null)
                    {
                        Debug.LogError("There is a null event target!");
                    }
                    else
                    {
                        Debug.LogError("There is a null event target on '" 
                            + LogUtility.GetComponentFullName(owner) + "'", owner);
                    }
                    continue;
                }

                targets_[target_index].Invoke(owner, parameters);
            }
        }
        #endregion
    }
}
