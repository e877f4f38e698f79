/*
 * Stores door references that the generator can serialize: the owning tile container ID and the
 * door GUID, plus the container ID and GUID of the connected door. An ID of -1 and a null GUID
 * mean unconnected. GetOkDoors keeps, in their order, the proxies paired with the OK state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Valrarel.Utilities;
using Valrarel.Data;
using Valrarel.Events;

namespace Priterix.LevelGeneration
{
	public static class DoorUsabilityStateExtensions
	{
		public static List<DoorProxy> GetOkDoors(this List<Valrarel.Pair<DoorProxy, DoorUsabilityState>> doors)
		{
			List<DoorProxy> ok_doors = new List<DoorProxy>();

			for(int i = 0; i < doors.Count; i++)
			{
				if(doors[i].pPair2 == DoorUsabilityState.OK)
				{
					ok_doors.Add(doors[i].pPair1);
				}
			}

			return ok_doors;
		}
	}

	[Serializable]
	public class DoorProxy
	{
		public DoorProxy(TileContainerProxy tile_container_proxy, Door door_data)
		{
			pOwnerTileContainerID = tile_container_proxy.pTileContainerID;
			pDoorGUID = door_data.pDoorGUID;
			pConnectedTileContainerID = -1;
			pConnectedDoorGUID = null;
		}

		/// <summary>
		/// Dummy constructor for serialization purpose
		/// </summary>
		public DoorProxy()
		{

		}

		public int pOwnerTileContainerID { get; private set; }
		public string pDoorGUID { get; private set; }
		public int pConnectedTileContainerID { get; private set; }
		public string pConnectedDoorGUID { get; private set; }
		/// <summary>
		/// Both the container ID and a non-empty GUID must be set for the proxy to count as
		/// connected.
		/// </summary>
		public bool pIsConnected { get { return pConnectedTileContainerID != -1 && !string.IsNullOrEmpty(pConnectedDoorGUID); } }

		/// <summary>
		/// Only this proxy is updated, so making a two-way link needs a call on each side.
		/// </summary>
		public void SetConnecteDoor( DoorProxy connected_door_proxy)
		{
			pConnectedTileContainerID = connected_door_proxy.pOwnerTileContainerID;
			pConnectedDoorGUID = connected_door_proxy.pDoorGUID;
		}

		/// <summary>
		/// Restores the same -1 and null values that the main constructor sets.
		/// </summary>
		public void SetDisconnect()
		{
			pConnectedTileContainerID = -1;
			pConnectedDoorGUID = null;
		}
	} // DoorProxy class
} // Priterix.LevelGeneration namespace
