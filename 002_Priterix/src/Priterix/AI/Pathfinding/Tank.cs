/*
 * Builds and maintains one A* grid graph per room of the generated level, and tracks which rooms
 * players can currently reach. GenerateGrids adds a grid for each room and scans them all. It then
 * schedules UpdateCosts for two seconds later, links each room through its door to the room it is
 * entered from, and computes the player-reachable set. UpdateCosts raises penalties on nodes near
 * unwalkable nodes so paths keep away from obstacles. Door state changes call
 * UpdateInterRoomConnection to refresh the reachable set, and LevelUnloaded drops the graphs and
 * lookup tables, with pIsLoaded telling which state is current.
 */
using Valrarel;
using Valrarel.Inspector;
using Pathfinding;
using System.Collections.Generic;
using UnityEngine;
using Priterix.GameManager;
using Priterix.LevelGeneration;
using Priterix.LevelGeneration.KeyMaker;
using Priterix.Player;
using Priterix.Utilities;

namespace Priterix.AI.Pathfinding {

  public class Tank : MonoBehaviour {
    /// <summary>
    /// Set to true once UpdateCosts has finished penalizing all grids.
    /// </summary>
    public static bool needs_log = false;

    [SerializeField]
    private bool link_graphs;
    [SerializeField]
    private LayerMask obstacle_mask_;
    [SerializeField]
    private float node_size_ = 1;
    /// <summary>
    /// A node within high_penalty_nodes_ steps of an obstacle border gets the high amount, and the
    /// next medium_penalty_nodes_ rings outward get the medium amount.
    /// </summary>
    [SerializeField]
    private int high_penalty_nodes_ = 2;
    [SerializeField]
    private uint high_penalty_amount_ = 10000;
    [SerializeField]
    private int medium_penalty_nodes_ = 3;
    [SerializeField]
    private uint medium_penalty_amount_ = 5000;

    /// <summary>
    /// Assigned in Awake; the agents, connection data and door components reach the graphs and
    /// doorways through it.
    /// </summary>
    public static Tank sSingleton { get; private set; }
    public float pNodeSize { get { return node_size_; } }
    public List<RoomComponent> pRooms { get; private set; }
    public Dictionary<RoomComponent, GridGraph> pGraphs { get; private set; }
    /// <summary>
    /// Each connection is stored under both rooms it joins, so a lookup from either side finds it.
    /// </summary>
    public Dictionary<RoomComponent, List<TankInterRoomConnectionData>> pDoorWays { get; private set; }
    public bool pIsLoaded { get; private set; }

    /// <summary>
    /// IDs of rooms reachable from any player's room through active doors; rebuilt from scratch on
    /// each update.
    /// </summary>
    private List<int> open_for_player_tile_containers_id_;

    private void Awake() {
      sSingleton = this;
      pGraphs = new Dictionary<RoomComponent, GridGraph>();
      pDoorWays = new Dictionary<RoomComponent, List<TankInterRoomConnectionData>>();
      open_for_player_tile_containers_id_ = new List<int>();
    }

    /// <summary>
    /// Order matters. Every room's grid must be in pGraphs before links are made, since
    /// ConnectGrids indexes pGraphs for both rooms. The scan must also run before the door nodes
    /// are looked up with GetNearest.
    /// </summary>
    public void GenerateGrids(Matrix matrix, MatrixStructure structure, List<MatrixPassDataBase> required_datas) {
      pIsLoaded = true;
      pRooms = matrix.pRooms;
      for (int i = 0; i < pRooms.Count; ++i) {
        GenerateRoomGrid(pRooms[i]);
      }

      AstarPath.active.Scan();

      // Unity's Invoke runs UpdateCosts by name after two seconds, so penalties are not yet
      // applied when GenerateGrids returns.
      Invoke("UpdateCosts", 2);

      UpdateInterGraphLinks();
      UpdateOpenForPlayerTileContainers();
    }

    /// <summary>
    /// A room is linked only when the structure reports a source room, that is an ID other than -1;
    /// a null structure counts as no source for every room. The carve depth passed on is the
    /// procedural carve effect depth, and 0 in any other design mode.
    /// </summary>
    private void UpdateInterGraphLinks() {
      Matrix matrix = Matrix.sSinglton;
      MatrixStructure structure = matrix.pStructure;
      LevelDesignParameters design = matrix.pLevelDesignParameters;

      int carving_distance = (design.pMode == LevelDesignModeEnum.Procedural) ? design.pProceduralParameters.pCarveEffect.carve_effect_depth_ : 0;
      KeyMakerMatrixPassPublicData keymaker = (KeyMakerMatrixPassPublicData)matrix.pPublicDataBase.GetItem("KeyMakerMatrixPass");

      for (int i = 0; i < pRooms.Count; i++) {
        PathTypeEnum path_type;
        int source_id = (structure == null) ? -1 : structure.GetTileContainerSourceID(pRooms[i].pTileContainerID, out path_type);

        DoorComponentBase door = keymaker.GetDoor(pRooms[i].pTileContainerID, source_id);
        if (source_id != -1) {
          TankInterRoomConnectionComponent door_tank = door.GetComponent<TankInterRoomConnectionComponent>();
          RoomComponent source_room = matrix.FindTileContainerByID(source_id);
          ConnectGrids(source_room, pRooms[i], door_tank, pRooms[i].pEntranceInnerDoor, carving_distance);
        }
      }
    }

    /// <summary>
    /// Empties the A* graph array and every lookup table. pIsLoaded goes false first, so pending
    /// leg callbacks and connection updates are ignored from here on.
    /// </summary>
    public void LevelUnloaded(SceneExitModeEnum exit_mode) {
      pIsLoaded = false;
      AstarPath.active.graphs = new NavGraph[0];
      pGraphs.Clear();
      pDoorWays.Clear();
      pRooms.Clear();
      open_for_player_tile_containers_id_.Clear();
    }

    /// <summary>
    /// The grid is rotated 90 degrees about X so it lies in the XY plane used by the 2D colliders.
    /// Width and depth are the room's world size divided by node size, truncated: a 10.6 by 8 area
    /// with node size 1 gives a 10 by 8 grid. Collision checks use a 2D sphere three quarters of a
    /// node wide against obstacle_mask_.
    /// </summary>
    private void GenerateRoomGrid(RoomComponent room) {
      var grid = (GridGraph)AstarPath.active.astarData.AddGraph(typeof(GridGraph));

      grid.nodeSize = node_size_;
      grid.collision.type = ColliderType.Sphere;
      grid.collision.diameter = node_size_ * 0.75f;
      grid.collision.use2D = true;
      grid.maxClimbAxis = 2;
      grid.collision.mask = obstacle_mask_;
      grid.initialPenalty = 1;

      grid.rotation = new Vector3(90f, 0, 0);
      Rect room_screen_area = room.pArea.LocationToPosition();
      Vector2 size = room_screen_area.size / grid.nodeSize;

      grid.width = (int)size.x;
      grid.depth = (int)size.y;
      grid.center = new Vector3(room_screen_area.center.x, room_screen_area.center.y, -0.1f);
      grid.UpdateSizeFromWidthDepth();

      pGraphs.Add(room, grid);
    }

    /// <summary>
    /// Treats every node that has an unwalkable connected neighbour in any of the eight directions
    /// as an obstacle border, and spreads penalties outward from it. It must run after the scan,
    /// since it reads node walkability and connections.
    /// </summary>
    private void UpdateCosts() {
      foreach (var element in pGraphs) {
        GridGraph graph = element.Value;
        GridNode[] nodes = graph.nodes;
        GridGraph.CalculateConnections(nodes[0]);

        for (int i = 0; i < nodes.Length; ++i) {
          bool should_penalize = false;
          for (int o = 0; o < 8; ++o) {
            GridNode neighbor = GetNeighbor(graph, nodes[i], o);
            if (neighbor != null && neighbor.Walkable == false) {
              should_penalize = true;
              break;
            }
          }

          if (should_penalize) {
            PenalizeNodeAndNeighbours(graph, nodes[i], 0);
          }
        }
      }

      needs_log = true;
    }

    /// <summary>
    /// Penalties only grow: a node keeps its current penalty if it is already higher. With the
    /// defaults, depths 0 and 1 take 10000, depths 2 to 4 take 5000, and depth 5 returns at once,
    /// ending the recursion.
    /// </summary>
    private void PenalizeNodeAndNeighbours(GridGraph graph, GridNode node, int neighbour_depth) {
      if (neighbour_depth < high_penalty_nodes_) {
        node.Penalty = node.Penalty > high_penalty_amount_ ? node.Penalty : high_penalty_amount_;
      } else if (neighbour_depth < high_penalty_nodes_ + medium_penalty_nodes_) {
        node.Penalty = node.Penalty > medium_penalty_amount_ ? node.Penalty : medium_penalty_amount_;
      } else {
        return;
      }

      for (int o = 0; o < 8; ++o) {
        GridNode neighbor = GetNeighbor(graph, node, o);
        if (neighbor != null) {
          PenalizeNodeAndNeighbours(graph, neighbor, neighbour_depth + 1);
        }
      }
    }

    /// <summary>
    /// Prints each node's penalty, then a marker line after each grid.
    /// </summary>
    private void LogPenalties() {
      foreach (var element in pGraphs) {
        GridGraph graph = element.Value;
        GridNode[] nodes = graph.nodes;
        for (int i = 0; i < nodes.Length; ++i) {
          Debug.Log(nodes[i].Penalty);
        }
        Debug.Log("Meh :( ");
      }
    }

    /// <summary>
    /// dir ranges over 0 to 7, the grid's eight neighbour offsets. Returns the node at this node's
    /// index plus the offset for dir only when the node's connection bit for that direction is set,
    /// otherwise null.
    /// </summary>
    public static GridNode GetNeighbor(GridGraph gg, GridNode node, int dir) {

      int[] neighbour_node_offsets = gg.neighbourOffsets;
      GridNode[] nodes = gg.nodes;

      if (node.GetConnectionInternal(dir)) {
        GridNode node2 = nodes[node.NodeInGridIndex + neighbour_node_offsets[dir]];
        if (node2 != null) {
          return node2;
        }
      }

      return null;
    }

    /// <summary>
    /// Any door state change triggers a full recomputation of the reachable set, but only while a
    /// level is loaded.
    /// </summary>
    public void UpdateInterRoomConnection(TankInterRoomConnectionComponent connection) {
      if (pIsLoaded) {
        UpdateOpenForPlayerTileContainers();
      }
    }

    /// <summary>
    /// Creates one connection per door, registers it under both rooms, then finds its node pair.
    /// Both rooms must already have grids in pGraphs.
    /// </summary>
    private void ConnectGrids(RoomComponent source_room, RoomComponent current_room, TankInterRoomConnectionComponent component, Door door_data, int carving_distance) {
      TankInterRoomConnectionData connector = new TankInterRoomConnectionData(component, source_room, pGraphs[source_room],
        current_room, pGraphs[current_room]);
      
      if (!pDoorWays.ContainsKey(current_room)) {
        pDoorWays.Add(current_room, new List<TankInterRoomConnectionData>());
      }

      if (!pDoorWays.ContainsKey(source_room)) {
        pDoorWays.Add(source_room, new List<TankInterRoomConnectionData>());
      }

      pDoorWays[current_room].Add(connector);
      pDoorWays[source_room].Add(connector);

      connector.InitializeNodeConnections(component, door_data, carving_distance);
    }

    /// <summary>
    /// Clears the set and floods outward from the room containing each player, found from the
    /// player's position.
    /// </summary>
    private void UpdateOpenForPlayerTileContainers() {
      List<PlayerBase> players = GameManagerComponent.sSingleton.GetPlayers(false);
      open_for_player_tile_containers_id_.Clear();
      for (int i = 0; i < players.Count; i++) {
        RoomComponent room = Matrix.sSinglton.FindTileContainerByLocation(((Vector2)players[i].pTransform.position).PositionToLocation());
        UpdateOpenForPlayerTileContainers(room);
      }
    }

    /// <summary>
    /// Depth-first flood. The room is added before its doors are followed, so cycles end, and an
    /// inactive door stops the spread. A room with no doorways adds only itself.
    /// </summary>
    private void UpdateOpenForPlayerTileContainers(RoomComponent tile_container) {
      open_for_player_tile_containers_id_.Add(tile_container.pTileContainerID);
      if (pDoorWays.ContainsKey(tile_container)) {
        List<TankInterRoomConnectionData> doors = pDoorWays[tile_container];
        for (int i = 0; i < doors.Count; i++) {
          RoomComponent other_room = doors[i].GetOtherRoom(tile_container);

          if (doors[i].pComponent.pActive && !open_for_player_tile_containers_id_.Contains(other_room.pTileContainerID)) {
            UpdateOpenForPlayerTileContainers(other_room);
          }
        }
      }
    }

    /// <summary>
    /// Answers using the grid node nearest to pos in that room's grid; the room must have a grid in
    /// pGraphs.
    /// </summary>
    public bool IsWalkable(RoomComponent room, Vector3 pos) {
      return pGraphs[room].GetNearest(pos).node.Walkable;
    }

    public bool IsTileContainerOpenForPlayers(int tile_container_id) {
      return open_for_player_tile_containers_id_.Contains(tile_container_id);
    }

  }

}
