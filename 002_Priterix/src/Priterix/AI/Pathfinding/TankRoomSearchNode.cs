/*
 * Immutable link in a room-level search chain: each node holds a room, the connection used to
 * reach it and its predecessor, so following pPrev walks the route backwards.
 */
using Priterix.LevelGeneration;

namespace Priterix.AI.Pathfinding {
	public class TankRoomSearchNode {
	    #region Properties
	    public RoomComponent pRoom {
	        get; private set;
	    }

        public TankRoomSearchNode pPrev {
	        get; private set;
	    }

        public TankInterRoomConnectionData pLink {
	        get; private set;
	    }

	    #endregion

	    public TankRoomSearchNode(RoomComponent room, TankInterRoomConnectionData link, TankRoomSearchNode prev) {
	        pPrev = prev;
	        pRoom = room;
	        pLink = link;
	    }
	}
}
