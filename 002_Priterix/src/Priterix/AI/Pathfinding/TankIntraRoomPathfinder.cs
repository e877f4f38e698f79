/*
 * Runs one path leg inside a single room's grid between two nodes, asking the Seeker for a path
 * between their world positions. PathFound stores the result and calls back only while Tank
 * reports a loaded level. After an unload the chain of legs therefore stops and no further
 * callback fires.
 */
using Pathfinding;
using UnityEngine;
using Priterix.LevelGeneration;
using System;
using Priterix.AI.Pathfinding;

namespace Priterix.AI.Pathfinding {

  public class TankIntraRoomPathfinder {
    public TankIntraRoomPathfinder(Action callback, Seeker seeker, RoomComponent room, GridGraph graph, GridNode start_node, GridNode end_node) {
      callback_ = callback;
      seeker_ = seeker;
      room_ = room;
      graph_ = graph;

      start_node_ = start_node;
      end_node_ = end_node;

      start_ = (Vector3)start_node_.position;
      end_ = (Vector3)end_node_.position;
    }

    public Path pPath { get; private set; }

    private void PathFound(Path path) {
      if (Tank.sSingleton.pIsLoaded) {
        pPath = path;
        callback_.Invoke();
      }
    }

    public void CalculatePath() {
      seeker_.StartPath(start_, end_, PathFound);
    }



    private Action callback_;
    private RoomComponent room_;

    private Seeker seeker_;
    private GridGraph graph_;

    private GridNode start_node_;
    private Vector3 start_;

    private GridNode end_node_;
    private Vector3 end_;

  }

}
