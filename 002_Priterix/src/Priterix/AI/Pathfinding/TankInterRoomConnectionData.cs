/*
 * Links two rooms and their grids joined by one door, and stores one node in each grid nearest the
 * door's position. The Connects overloads and the GetOther helpers ignore argument order, and
 * room1 is the source room as Tank passes it. Agents use GetCentralNodeInRoom to end a leg on one
 * side of the door and start the next leg on the other.
 */
using Pathfinding;
using UnityEngine;
using Priterix.LevelGeneration;
using System;
using Valrarel;

namespace Priterix.AI.Pathfinding {

  public class TankInterRoomConnectionData {

    public TankInterRoomConnectionData(TankInterRoomConnectionComponent component, RoomComponent room1, GridGraph graph1, RoomComponent room2, GridGraph graph2) {
      pComponent = component;
      room1_ = room1;
      room2_ = room2;
      graph1_ = graph1;
      graph2_ = graph2;
      // Registers itself on the component, so the door object can reach its connection.
      pComponent.SetData(this);
    }

    public TankInterRoomConnectionComponent pComponent { get; private set; }
    public RoomComponent pSourceRoom { get { return room1_; } }

    public bool Connects(RoomComponent room) {
      return room == room1_ || room == room2_;
    }

    public bool Connects(RoomComponent room1, RoomComponent room2) {
      return (room1 == room1_ && room2 == room2_) || (room1 == room2_ && room2 == room1_);
    }

    public bool Connects(GridGraph graph) {
      return graph == graph1_ || graph == graph2_;
    }

    public bool Connects(GridGraph graph1, GridGraph graph2) {
      return (graph1 == graph1_ && graph2 == graph2_) || (graph1 == graph2_ && graph2 == graph1_);
    }

    /// <summary>
    /// Every pass computes the same pair from the component's position, so the result is one pair
    /// no matter how many door tiles there are. With no tiles, node_connection_ stays unassigned.
    /// The nearest nodes are cast to GridNode, which holds because both graphs are grid graphs.
    /// </summary>
    public void InitializeNodeConnections(TankInterRoomConnectionComponent connection_component, Door door_data, int carving_distance) {
      for (int i = 0; i < door_data.pTiles.Count; ++i) {
        Vector3 pos = connection_component.transform.position;
        GraphNode start_node = graph1_.GetNearest(pos).node;
        GraphNode end_node = graph2_.GetNearest(pos).node;
        node_connection_ = new Pair<GridNode, GridNode>((GridNode)start_node, (GridNode)end_node);
      }
    }

    public RoomComponent GetOtherRoom(RoomComponent room) {
      if (room == room1_)
        return room2_;
      if (room == room2_)
        return room1_;

      return null;
    }

    public GridGraph GetOtherGraph(GridGraph graph) {
      if (graph == graph1_)
        return graph2_;
      if (graph == graph2_)
        return graph1_;

      return null;
    }

    /// <summary>
    /// Throws when the room is neither side of this connection.
    /// </summary>
    public GridNode GetCentralNodeInRoom(RoomComponent room) {
      Pair<GridNode, GridNode> nodes = node_connection_;
      if (room == room1_)
        return nodes.pPair1;
      else if (room == room2_)
        return nodes.pPair2;
      else
        throw new Exception("Connection isn't related to given room.");
    }

    private RoomComponent room1_;
    private GridGraph graph1_;
    private RoomComponent room2_;
    private GridGraph graph2_;

    private Pair<GridNode, GridNode> node_connection_;

  }

}
