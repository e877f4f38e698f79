/*
 * Generic cutscene actor event that writes value_ into a serialized field named field_name_ under
 * the actor's transform through SerializedPropertyUtility. Trigger keeps what SetSerializedField
 * returns in backup_, and Reverse writes that value back.
 */
using Valrarel;
using Valrarel.Utilities;
using CinemaDirector;
using UnityEngine;
using UnityEngine.Events;

namespace Priterix.ThirdParties.CinemaDirector
{
    public class SetFieldCinemaActorEvent<T> : CinemaActorEvent
    {
        [UnityEngine.SerializeField]
        [UnityEngine.HideInInspector]
        private string field_name_;
        [SerializeField]
        [HideInInspector]
        private T value_ = default(T);
        private T backup_ = default(T);

        public string pFieldName
        {
            get
            {
                return field_name_;
            }
            set
            {
                field_name_ = value;
            }
        }

        public bool pIsSet
        {
            get
            {
                // A null or empty name makes Trigger and Reverse do nothing.
                return !string.IsNullOrEmpty(field_name_);
            }
        }

        public T pValue
        {
            get
            {
                return value_;
            }
            set
            {
                value_ = value;
            }
        }

        public override void Trigger(GameObject Actor)
        {
            if (pIsSet)
                backup_ = SetAndReturnBackup(Actor, field_name_, value_);
        }

        public override void Reverse(GameObject Actor)
        {
            if (pIsSet)
                SetAndReturnBackup(Actor, field_name_, backup_);
        }

        /// <summary>
        /// Passes the actor's transform, not the GameObject, as the object searched for the field.
        /// </summary>
        private static T SetAndReturnBackup(GameObject Actor, string field_name ,T value)
        {
            return SerializedPropertyUtility.SetSerializedField(Actor.transform, field_name, value);
        }
    }
}
