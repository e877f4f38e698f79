/*
 * Finds a path along a room sequence and check points chosen by the caller, cutting it into one
 * leg per stretch inside a single room. Legs are built in order from the start point through each
 * check point and door node to the goal. They then run one at a time on the shared Seeker: each
 * leg's result calls FindNextIntraPath, which starts the next. After the last leg the callback
 * receives whether every leg succeeded, and GetWaypoints joins their points.
 */
using Pathfinding;
using System.Collections.Generic;
using UnityEngine;
using Priterix.LevelGeneration;
using Priterix.Utilities;
using System;
using Valrarel;

namespace Priterix.AI.Pathfinding {

  public class TankHintedPathfinderAgent : MonoBehaviour {
    public List<TankIntraRoomPathfinder> pIntraRoomPathfinders { get; private set; }
    public Seeker pSeeker { get; private set; }

    private int room_index_;
    private int rooms_found_path_;

    private Vector3 goal_;
    private Vector3 start_;

    private Action<bool, TankHintedPathfinderAgent> callback_;

    private void Awake() {
      pSeeker = GetComponent<Seeker>();
      pIntraRoomPathfinders = new List<TankIntraRoomPathfinder>();
    }



    public void FindPath(Vector3 start, Vector3 goal, List<RoomComponent> rooms, List<Pair<RoomComponent, Vector3>> check_points, Action<bool, TankHintedPathfinderAgent> callback) {
      callback_ = callback;
      start_ = start;
      goal_ = goal;
      FindComplexPath(rooms, check_points);
    }



    /// <summary>
    /// Example: rooms A and B with one check point in A yield three legs. These are start to the
    /// check point in A, the check point to A's door node, and B's door node to the goal.
    /// Consecutive rooms must share a connection in pDoorWays, and rooms must not be empty.
    /// </summary>
    public void FindComplexPath(List<RoomComponent> rooms, List<Pair<RoomComponent, Vector3>> check_points) {
      Dictionary<RoomComponent, GridGraph> graphs = Tank.sSingleton.pGraphs;
      pIntraRoomPathfinders.Clear();

      GridNode start_node = (GridNode)graphs[rooms[0]].GetNearest(start_).node;
      int check_index = 0;
      TankInterRoomConnectionData door = null;

      for (int i = 0; i < rooms.Count - 1; ++i) {
        // Check points are taken in list order and only while the next one belongs to the current
        // room, so they must follow the order of rooms. One that matches no later room blocks
        // every check point after it.
        for (; check_index < check_points.Count && check_points[check_index].pPair1 == rooms[i] ; ++check_index) {
          GridNode check_node = (GridNode)graphs[rooms[i]].GetNearest(check_points[check_index].pPair2).node;
          pIntraRoomPathfinders.Add(new TankIntraRoomPathfinder(FindNextIntraPath, pSeeker, rooms[i], graphs[rooms[i]], start_node, check_node));
          start_node = check_node;
        }

        door = FindLink(rooms[i], rooms[i + 1]);
        pIntraRoomPathfinders.Add(new TankIntraRoomPathfinder(FindNextIntraPath, pSeeker, rooms[i], graphs[rooms[i]], start_node, door.GetCentralNodeInRoom(rooms[i])));

        start_node = door.GetCentralNodeInRoom(rooms[i + 1]);
      }

      RoomComponent last_room = rooms[rooms.Count - 1];
      for (; check_index < check_points.Count && check_points[check_index].pPair1 == last_room; ++check_index) {
        GridNode check_node = (GridNode)graphs[last_room].GetNearest(check_points[check_index].pPair2).node;
        pIntraRoomPathfinders.Add(new TankIntraRoomPathfinder(FindNextIntraPath, pSeeker, last_room, graphs[last_room], start_node, check_node));
        start_node = check_node;
      }
      GridNode end_node = (GridNode)graphs[last_room].GetNearest(goal_).node;
      pIntraRoomPathfinders.Add(new TankIntraRoomPathfinder(FindNextIntraPath, pSeeker, last_room, graphs[last_room], start_node, end_node));

      rooms_found_path_ = 0;
      FindNextIntraPath();
    }



    /// <summary>
    /// Returns the first connection of room1 that touches room2, or null when none does.
    /// </summary>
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
    /// rooms_found_path_ counts legs already started. Once it reaches the number of legs, success
    /// is true only if no leg's path has an error.
    /// </summary>
    public void FindNextIntraPath() {
      if (rooms_found_path_ < pIntraRoomPathfinders.Count) {
        rooms_found_path_++;
        pIntraRoomPathfinders[rooms_found_path_ - 1].CalculatePath();
      } else {
        bool success = true;
        for (int i = 0; i < pIntraRoomPathfinders.Count; ++i) {
          if (pIntraRoomPathfinders[i].pPath.error) {
            success = false;
          }
        }
        callback_.Invoke(success, this);
      }
    }



    /// <summary>
    /// Legs with errors are logged and skipped, so the returned points can jump between the
    /// remaining legs.
    /// </summary>
    public List<Vector3> GetWaypoints() {
      List<Vector3> list = new List<Vector3>();
      for (int i = 0; i < pIntraRoomPathfinders.Count; ++i) {
        if (pIntraRoomPathfinders[i].pPath.error) {
          Debug.LogError(pIntraRoomPathfinders[i].pPath.errorLog);
        } else {
          list.AddRange(pIntraRoomPathfinders[i].pPath.vectorPath);
        }
      }

      return list;
    }
  }

}
