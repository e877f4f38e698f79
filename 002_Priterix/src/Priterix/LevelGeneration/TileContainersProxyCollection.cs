/*
 * Holds the rooms placed so far and a flat list of all their door proxies, where each door is
 * found by its owner room id and GUID. It checks placement overlap, keeps door connections
 * symmetric, and removes rooms only when none of their doors are connected. GetAvailableDoors
 * reports, for each door of a room, whether it can take a new connection. Doors that fail the
 * direction, type or path filters get a reason, and a door in a pack that already has a connected
 * member is marked PackUsed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Valrarel;
using Valrarel.Data;
using Priterix.Utilities;

namespace Priterix.LevelGeneration
{
    [System.Serializable]
    public class TileContainersProxyCollection
    {
        public int pCarveDepth { get; private set; }
        public List<TileContainerProxy> pTileContainersProxy { get; private set; }

        public int pCount { get { return pTileContainersProxy.Count; } }

        /// <summary>
        /// Door proxies of every room live in this single list, and GetDoorProxy matches on both
        /// owner id and GUID.
        /// </summary>
        public List<DoorProxy> pDoors;


        public TileContainersProxyCollection(int carve_depth)
        {
            this.pTileContainersProxy = new List<TileContainerProxy>();
            pCarveDepth = carve_depth;

            pDoors = new List<DoorProxy>();
        }

        public TileContainersProxyCollection()
        {
        }

        /// <summary>
        /// Unity's Rect.Overlaps uses strict comparisons, so rooms that only share an edge still
        /// count as available. For example, (0,0,4,4) and (4,0,2,2) do not overlap.
        /// </summary>
        public bool CheckForAreaAvailability(Rect new_chunk_area)
        {
            for (int i = 0; i < pTileContainersProxy.Count; i++)
            {
                if (pTileContainersProxy[i].pArea.Overlaps(new_chunk_area))
                {
                    return false;
                }
            }
            return true;
        }

        public TileContainerProxy GetTileContainerProxy(int tile_container_id)
        {
            for (int i = 0; i < pTileContainersProxy.Count; i++)
            {
                if (pTileContainersProxy[i].pTileContainerID == tile_container_id)
                {
                    return pTileContainersProxy[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Throws before changing anything if any door of the room is connected, so callers must
        /// disconnect it first.
        /// </summary>
        public void Remove(TileContainerProxy tile_container_proxy)
        {
            if (pDoors.Exists(door => door.pOwnerTileContainerID == tile_container_proxy.pTileContainerID && door.pIsConnected))
            {
                throw new Exception("Door is connected!");
            }
            pTileContainersProxy.Remove(tile_container_proxy);

            for (int i = 0; i < pDoors.Count; i++)
            {
                var door_proxy = pDoors[i];
                if (door_proxy.pOwnerTileContainerID == tile_container_proxy.pTileContainerID)
                {
                    if (door_proxy.pIsConnected)
                    {
                        throw new Exception("Door is connected!");
                    }
                    pDoors.Remove(door_proxy);
                    // Steps back after each removal so the door that shifts into slot i is not
                    // skipped.
                    i--;
                }
            }
        }
        public void Remove(int tile_container_id)
        {
            this.Remove(this.GetTileContainerProxy(tile_container_id));
        }

        public void AddDoorProxy(DoorProxy door_proxy)
        {
            pDoors.Add(door_proxy);
        }

        /// <summary>
        /// Returns null when no door has that owner id and GUID.
        /// </summary>
        public DoorProxy GetDoorProxy(int tile_container_id, string door_guid)
        {
            return pDoors.Find(door => door.pOwnerTileContainerID == tile_container_id && door.pDoorGUID == door_guid);
        }

        public DoorProxy GetConnectedDoorProxy(DoorProxy door_proxy)
        {
            if (door_proxy.pIsConnected)
            {
                return this.GetDoorProxy(door_proxy.pConnectedTileContainerID, door_proxy.pConnectedDoorGUID);
            }
            return null;
        }
        /// <summary>
        /// Links both sides, so either door can find its partner through GetConnectedDoorProxy.
        /// </summary>
        public void ConnectDoors(DoorProxy door1, DoorProxy door2)
        {
            door1.SetConnecteDoor(door2);
            door2.SetConnecteDoor(door1);
        }

        public void DisconnectDoor(DoorProxy door)
        {
            if (door.pIsConnected)
            {
                // The partner is looked up before either side is disconnected, using the
                // connection fields the door holds at that moment.
                var connected_door_proxy = this.GetDoorProxy(door.pConnectedTileContainerID, door.pConnectedDoorGUID);
                door.SetDisconnect();
                connected_door_proxy.SetDisconnect();
            }
        }
        public void DisconnectDoor(int tile_container_id,  string door_guid)
        {
            var door_proxy = this.GetDoorProxy(tile_container_id, door_guid);
            this.DisconnectDoor(door_proxy);
        }

        /// <summary>
        /// Disconnects only the room's entrance door, found through pEntranceInnerDoorGUID.
        /// </summary>
        public void DisconnectTileContainer(TileContainerProxy tile_container_proxy)
        {
            var tile_container_id = tile_container_proxy.pTileContainerID;
            var entrance_outer_door_guid = tile_container_proxy.pEntranceInnerDoorGUID;
            this.DisconnectDoor(tile_container_id, entrance_outer_door_guid);
        }
        public void DisconnectTileContainer(int tile_container_id)
        {
            var tile_container_proxy = this.GetTileContainerProxy(tile_container_id);
            var entrance_outer_door_guid = tile_container_proxy.pEntranceInnerDoorGUID;
            this.DisconnectDoor(tile_container_id, entrance_outer_door_guid);
        }


        public List<Pair<DoorProxy, DoorUsabilityState>> GetAvailableDoors(TileContainerProxy tile_container_proxy, List<Door> doors, DoorTypeEnum door_type, PathTypeEnum path_type_enum)
        {
            return GetAvailableDoors(tile_container_proxy, door_proxy =>
            {
                var door_data = Architect.GetDoor(doors, door_proxy.pDoorGUID);
                // The type passes if the door has all requested flags or if all its own flags are
                // among the requested ones. For example, a request of A|B accepts a door of type
                // A, while a door of type A|C gives A, matches neither, and is rejected.
                var current_door_type = door_data.pDoorType & door_type;
                if (door_proxy.pIsConnected)
                {
                    return DoorUsabilityState.Used;
                }

                // Checks run in a fixed order, so a door gets the first failing reason: Used, then
                // type, then path.
                if (current_door_type != door_type && current_door_type != door_data.pDoorType)
                {
                    return DoorUsabilityState.DoorTypeNotMatch;
                }

                if (door_data.CheckPathType(path_type_enum) == false)
                {
                    return DoorUsabilityState.PathTypeNotMatch;
                }

                return DoorUsabilityState.OK;
            });
        }

        public List<Pair<DoorProxy, DoorUsabilityState>> GetAvailableDoors(TileContainerProxy tile_container_proxy, List<Door> doors, 
                                                                           List<DirectionEnum> door_directions,
                                                                           DoorTypeEnum door_type, PathTypeEnum path_type_enum)
        {
            return GetAvailableDoors(tile_container_proxy, door_proxy =>
            {
                var door_data = Architect.GetDoor(doors, door_proxy.pDoorGUID);
                var current_door_type = door_data.pDoorType & door_type;
                if (door_proxy.pIsConnected)
                {
                    return DoorUsabilityState.Used;
                }

                if (door_directions.Contains(door_data.pDirection) == false)
                {
                    return DoorUsabilityState.DirectionNotMatch;
                }

                if (current_door_type != door_type && current_door_type != door_data.pDoorType)
                {
                    return DoorUsabilityState.DoorTypeNotMatch;
                }

                if (door_data.CheckPathType(path_type_enum) == false)
                {
                    return DoorUsabilityState.PathTypeNotMatch;
                }

                return DoorUsabilityState.OK;
            });
        }

        /// <summary>
        /// Returns every door of every pack with a state, not only the usable ones, in pack order
        /// and then door order.
        /// </summary>
        private List<Pair<DoorProxy, DoorUsabilityState>> GetAvailableDoors(TileContainerProxy tile_container_proxy, 
                                                                            DoorUsabilityGetDelegate usability_get)
        {
            var result  = new List<Pair<DoorProxy, DoorUsabilityState>>();

            var packs = tile_container_proxy.pPackDoorsGUID;
            var tile_container_id = tile_container_proxy.pTileContainerID;
            for (int i = 0; i < packs.Count; i++)
            {
                var pack = packs[i];

                // A pack is closed as soon as any of its doors is connected.
                var is_pack_available = true;
                for (int j = 0; j < pack.Count; j++)
                {
                    var door_proxy = GetDoorProxy(tile_container_id, pack[j]);
                    if (door_proxy.pIsConnected)
                    {
                        is_pack_available = false;
                        break;
                    }
                }

                AddDoorsToResult(result, tile_container_id, pack, is_pack_available, usability_get);
            }

            return result;
        }

        private void AddDoorsToResult(List<Pair<DoorProxy, DoorUsabilityState>> result, 
                                      int tile_container_id, 
                                      List<string> pack,
                                      bool is_pack_available, 
                                      DoorUsabilityGetDelegate usability_get)
        {
            for (int k = 0; k < pack.Count; k++)
            {
                var door_proxy = GetDoorProxy(tile_container_id, pack[k]);

                var is_available = usability_get(door_proxy);

                // Only OK is changed to PackUsed. A door that failed a filter keeps that reason.
                if (is_available == DoorUsabilityState.OK && is_pack_available == false)
                {
                    is_available = DoorUsabilityState.PackUsed;
                }

                result.Add(new Pair<DoorProxy, DoorUsabilityState>(door_proxy, is_available));
            }
        }
    }
}
