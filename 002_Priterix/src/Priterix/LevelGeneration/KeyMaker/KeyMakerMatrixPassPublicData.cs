/*
 * Records the door objects created by the key maker loader, each with the two room IDs it joins,
 * and answers lookups by room. Every query scans the whole list in the order doors were added, so
 * single-result lookups return the first match.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Priterix.LevelGeneration.KeyMaker
{
    public class DoorComponentData
    {
        // Constructor
        public DoorComponentData(DoorComponentBase door, int source_room_id, int target_room_id)
        {
            pDoor = door;
            pSourceRoomID = source_room_id;
            pTargetRoomID = target_room_id;
        }
        // Properties
        public DoorComponentBase pDoor { get; private set; }
        public int pSourceRoomID { get; private set; }
        public int pTargetRoomID { get; private set; }
        // Methods
        public bool IsConnectedToRoom(int room_id)
        {
            // A door matches on either side, so the order of rooms in a lookup does not matter.
            return pSourceRoomID == room_id || pTargetRoomID == room_id;
        }
    }

    public class KeyMakerMatrixPassPublicData
    {
        private List<DoorComponentData> doors_;
        // Constructor
        public KeyMakerMatrixPassPublicData()
        {
            doors_ = new List<DoorComponentData>();
        }
        // Methods

        public void AddDoor(DoorComponentData door)
        {
            doors_.Add(door);
        }

        /// <summary>
        /// Returns every door touching room_id in a new list, which is empty when none match.
        /// </summary>
        public List<DoorComponentBase> GetDoors(int room_id)
        {
            List<DoorComponentBase> result = new List<DoorComponentBase>();
            for (int i = 0; i < doors_.Count; i++)
            {
                DoorComponentData door_component_data = doors_[i];

                if (door_component_data.IsConnectedToRoom(room_id))
                {
                    result.Add(door_component_data.pDoor);
                }
            }
            return result;
        }

        /// <summary>
        /// Matches only the target side: returns the first door added that leads into room_id, or
        /// null.
        /// </summary>
        public DoorComponentBase GetEnteringDoor(int room_id)
        {
            for (int i = 0; i < doors_.Count; i++)
            {
                DoorComponentData door_component_data = doors_[i];

                if (door_component_data.pTargetRoomID == room_id)
                {
                    return door_component_data.pDoor;
                }
            }

            return null;
        }

        /// <summary>
        /// Both IDs must be on the door. Passing the same ID twice returns every door that touches
        /// that room.
        /// </summary>
        public List<DoorComponentBase> GetDoors(int room_id_0, int room_id_1)
        {
            List<DoorComponentBase> result = new List<DoorComponentBase>();
            for (int i = 0; i < doors_.Count; i++)
            {
                DoorComponentData door_component_data = doors_[i];

                if (door_component_data.IsConnectedToRoom(room_id_0) && door_component_data.IsConnectedToRoom(room_id_1))
                {
                    result.Add(door_component_data.pDoor);
                }
            }
            return result;
        }

        /// <summary>
        /// First-match form of the two-room lookup; returns null when no door joins both rooms.
        /// </summary>
        public DoorComponentBase GetDoor(int room_id_0, int room_id_1)
        {
            for (int i = 0; i < doors_.Count; i++)
            {
                DoorComponentData door_component_data = doors_[i];

                if (door_component_data.IsConnectedToRoom(room_id_0) && door_component_data.IsConnectedToRoom(room_id_1))
                {
                    return door_component_data.pDoor;
                }
            }
            return null;
        }

    }
}
