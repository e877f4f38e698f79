/*
 * Abstract base for door behaviours. Subclasses decide whether the door is open and how it opens,
 * closes and locks. The base keeps the lock flag and the GUIDs of the door's two sides, and raises
 * a serialized event carrying the open flag. Subclasses call RaiseOnChanged after changing their
 * own state.
 */
using UnityEngine;
using Valrarel.Events;

namespace Priterix.LevelGeneration.KeyMaker
{
    public abstract class DoorComponentBase : MonoBehaviour
    {
        // Data Member
        [SerializeField]
        [ValrarelEvent(typeof(DoorComponentBase), "sender", typeof(bool), "is_open")]
        private ValrarelEvent on_change_;

        //-------------------------------------------------------------------
        // Properties
        public string pFirstSideDoorGuid { get; private set; }
        public string pSecondSideDoorGuid { get; private set; }
        //-------------------------------------------------------------------
        public bool pIsLocked
        {
            get;
            private set;
        }
        //-------------------------------------------------------------------
        // Methods
        protected void RaiseOnChanged()
        {
            // GetIsOpen is read at the moment of the call, so a subclass must update its state
            // before raising the event, or listeners get the old value.
            on_change_.InvokeEvent(this, this, GetIsOpen());
        }

        //-------------------------------------------------------------------
        // interface

        // Methods
        public abstract bool GetIsOpen();

        public abstract void OpenDoor(bool is_immediate);
        public abstract void CloseDoor(bool is_immediate);

        public virtual void SetLock(bool is_locked)
        {
            pIsLocked = is_locked;
        }

        /// <summary>
        /// The level loader calls this after creating the door. The first side GUID is null when
        /// the room has no outer entrance door.
        /// </summary>
        public void InitializeDoor(string first_side_door_guid, string second_side_door_guid)
        {
            pFirstSideDoorGuid = first_side_door_guid;
            pSecondSideDoorGuid = second_side_door_guid;
        }
    }
    //-------------------------------------------------------------------
}
