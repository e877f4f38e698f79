/*
 * Finds a path between two points by first choosing a room route with a breadth-first search over
 * Tank's doorways. It then splits the route into one leg per room and runs the legs in order on
 * the shared Seeker. A door is skipped when inactive, unless pass_through_closed_doors_ is set, or
 * when its passing flags share no bit with door_passing_type_. Each finished leg calls
 * FindNextIntraPath, which reports failure at the first leg with an error and success after the
 * last. FindPath returns false only when no level is loaded; otherwise the result arrives through
 * the callback.
 */
using Pathfinding;
using System.Collections.Generic;
using UnityEngine;
using Priterix.LevelGeneration;
using Priterix.Utilities;
using System;

namespace Priterix.AI.Pathfinding {

  [RequireComponent(typeof(Seeker))]
  public class TankPathfinderAgent : MonoBehaviour {
    public List<TankIntraRoomPathfinder> pIntraRoomPathfinders { get; private set; }
    public Seeker pSeeker { get; private set; }

    [SerializeField]
    private bool log_waypoints_;
    /// <summary>
    /// A door is usable only if its pPasses shares at least one flag bit with this value.
    /// </summary>
    [SerializeField]
    private TankDoorPassingEnum door_passing_type_;
    [SerializeField]
    private bool pass_through_closed_doors_;

    private int room_index_;
    private int rooms_found_path_;

    private Vector3 goal_point_;
    private Vector3 start_point_;

    private RoomComponent start_room_;
    private RoomComponent goal_room_;

    private Action<bool, TankPathfinderAgent> callback_;

    /// <summary>
    /// Counts GetWaypoints calls; used only to label logged waypoints.
    /// </summary>
    private uint path_number_;

    private void Awake() {
      pSeeker = GetComponent<Seeker>();
      pIntraRoomPathfinders = new List<TankIntraRoomPathfinder>();
    }

    /// <summary>
    /// When no room route exists, the callback runs with false before this method returns.
    /// </summary>
    public bool FindPath(Vector3 start, Vector3 goal, Action<bool, TankPathfinderAgent> callback) {
      if (!Tank.sSingleton.pIsLoaded) {
        return false;
      }

      start_point_ = start;
      goal_point_ = goal;
      callback_ = callback;

      if (FindRoomPath()) {
        rooms_found_path_ = 0;
        FindNextIntraPath();
      } else {
        callback_.Invoke(false, this);
      }

      return true;
    }

    private TankInterRoomConnectionData FindLink(RoomComponent room1, RoomComponent room2) {
      List<TankInterRoomConnectionData> doors1 = Tank.sSingleton.pDoorWays[room1];
      for(int i = 0; i < doors1.Count; ++i) {
        if (doors1[i].Connects(room2)) {
          return doors1[i];
        }
      }
      return null;
    }

    /// <summary>
    /// The goal test runs when a room is first generated as a neighbour, before the visited check.
    /// The FIFO queue expands rooms in order of door count, so the route found uses the fewest
    /// doors. Example with rooms A-B-C: A queues B; dequeuing B generates C, the goal, and the
    /// chain C, B, A is extracted. Returns false when a point lies outside every room or no usable
    /// doors reach the goal.
    /// </summary>
    private bool FindRoomPath() {
      start_room_ = Matrix.sSinglton.FindTileContainerByPosition(start_point_);
      goal_room_ = Matrix.sSinglton.FindTileContainerByPosition(goal_point_);

      if (start_room_ == null) {
        Debug.LogError("Start room not found! start_point_= " + start_point_);
      }

      if (goal_room_ == null) {
        Debug.LogError("Goal room not found! goal_point_= " + goal_point_);
      }

      if (start_room_ == null || goal_room_ == null) {
        return false;
      }

      // The start node has no link or predecessor, so a same-room request yields a single leg.
      TankRoomSearchNode node = new TankRoomSearchNode(start_room_, null, null);

      if (start_room_ == goal_room_) {
        return ExtractPath(node);
      }

      Dictionary<RoomComponent, List<TankInterRoomConnectionData>> doorways = Tank.sSingleton.pDoorWays;
      Queue<TankRoomSearchNode> nodes_to_check = new Queue<TankRoomSearchNode>();
      List<RoomComponent> rooms_checked = new List<RoomComponent>();

      nodes_to_check.Enqueue(node);
      rooms_checked.Add(start_room_);

      while (nodes_to_check.Count > 0) {
        TankRoomSearchNode current = nodes_to_check.Dequeue();
        List<TankInterRoomConnectionData> connections = doorways[current.pRoom];
         
        for (int i = 0; i < connections.Count; ++i) {

          if (!pass_through_closed_doors_ && !connections[i].pComponent.pActive)
            continue;

          if((connections[i].pComponent.pPasses & door_passing_type_) == 0)
            continue;

          RoomComponent connected_room = connections[i].GetOtherRoom(current.pRoom);
          TankRoomSearchNode new_node = new TankRoomSearchNode(connected_room, connections[i], current);

          if (connected_room == goal_room_) {
            return ExtractPath(new_node);
          }

          if (rooms_checked.Contains(connected_room)) {
            continue;
          }

          rooms_checked.Add(connected_room);
          nodes_to_check.Enqueue(new_node);
        }
      }

      return false;
    }

    public void FindNextIntraPath() {

      // Checks the leg just finished before starting the next, so a failure ends the chain at
      // once.
      if (rooms_found_path_ > 0 && pIntraRoomPathfinders[rooms_found_path_ - 1].pPath.error) {
        callback_.Invoke(false, this);
        return;
      }

      if (rooms_found_path_ < pIntraRoomPathfinders.Count) {
        rooms_found_path_++;
        pIntraRoomPathfinders[rooms_found_path_ - 1].CalculatePath();
      } else {
        callback_.Invoke(true, this);
      }
    }

    /// <summary>
    /// Walks back from the goal through pPrev, inserting each leg at the front. For A, B, C: leg C
    /// runs from the B-C door node to the goal, and leg B from the A-B door node to B's side of the
    /// B-C door. Leg A runs from the start point to A's side of the A-B door, leaving the legs in
    /// A, B, C order.
    /// </summary>
    private bool ExtractPath(TankRoomSearchNode last_node) {
      pIntraRoomPathfinders.Clear();

      if (goal_room_ == null)
        return false;

      Dictionary<RoomComponent, GridGraph> graphs = Tank.sSingleton.pGraphs;
      // The nearest-node result is converted to its node and cast to GridNode.
      GridNode end_node = (GridNode)(GraphNode)graphs[goal_room_].GetNearest(goal_point_);

      TankRoomSearchNode current = last_node;
      TankInterRoomConnectionData link = current.pLink;
      GridNode start_node;

      while (link != null) {
        start_node = link.GetCentralNodeInRoom(current.pRoom);
        pIntraRoomPathfinders.Insert(0, new TankIntraRoomPathfinder(FindNextIntraPath, pSeeker, current.pRoom, graphs[current.pRoom], start_node, end_node));

        current = current.pPrev;
        end_node = link.GetCentralNodeInRoom(current.pRoom);
        link = current.pLink;
      }
      
      start_node = (GridNode)(GraphNode)graphs[start_room_].GetNearest(start_point_);
      pIntraRoomPathfinders.Insert(0, new TankIntraRoomPathfinder(FindNextIntraPath, pSeeker, start_room_, graphs[start_room_], start_node, end_node));

      return true;
    }

    /// <summary>
    /// Stops at the first leg with an error and returns only the waypoints gathered before it. With
    /// log_waypoints_ set, each point is also logged with the call number and leg index.
    /// </summary>
    public List<Vector3> GetWaypoints() {
      path_number_++;
      List<Vector3> list = new List<Vector3>();
      for (int i = 0; i < pIntraRoomPathfinders.Count; ++i) {
        if (pIntraRoomPathfinders[i].pPath.error) {
          Debug.LogError("Pathfinding encountered an error. (GameObject Instance ID = " + gameObject.GetInstanceID() + "): " + pIntraRoomPathfinders[i].pPath.errorLog);
          break;
        }

        List<Vector3> path = pIntraRoomPathfinders[i].pPath.vectorPath;
        if (!log_waypoints_) {
          list.AddRange(path);
        } else {
          for (int p = 0; p < path.Count; ++p) {
            Debug.Log("Path " + path_number_ + " room " + i + " : " + path[p]);
            list.Add(path[p]);
          }
        }
        
      }

      return list;
    }
  }

}
