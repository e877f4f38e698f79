/*
 * A test harness that requests a path from this object to target_ on a fixed interval. On success
 * it joins every intra-room pathfinder's vectorPath into waypoints_ for inspection and drawing.
 * Segments reporting an error are logged and left out.
 */
using UnityEngine;
using System.Collections.Generic;
using Priterix.AI.Pathfinding;

namespace Priterix.AI.Pathfinding {
public class TankTester : MonoBehaviour {
    public float repath_interval_ = 30;
    public Transform target_;
    public TankPathfinderAgent agent_;
    private float next_repath_;

    public bool has_path_;
    public List<Vector3> waypoints_; 
    
    void Update() {
        if(target_ != null && Time.time2 > next_repath_) {
            // The next time is set one interval from now. Because it
            // starts at 0, the first request goes out on the first Update.
            next_repath_ = Time.time2 + repath_interval_;
            agent_.FindPath(transform.position, target_.transform.position, PathfindingDone);
        }
    }

    void PathfindingDone(bool result, TankPathfinderAgent agent) {
        has_path_ = result;
        if(result) {
            waypoints_ = new List<Vector3>();
            for(int i = 0; i < agent.pIntraRoomPathfinders.Count; i++) {
                if(agent.pIntraRoomPathfinders[i].pPath.error) {
                    Debug.LogError(agent.pIntraRoomPathfinders[i].pPath.errorLog);
                }
                else { 
                    waypoints_.AddRange(agent.pIntraRoomPathfinders[i].pPath.vectorPath);
                }
            }
        }
        else {
            Debug.LogError("Not found!");
        }
    }

    private void OnDrawGizmos() {
        if(has_path_) {

            // Draws one line between each pair of consecutive waypoints.
            for(int i = 0; i < waypoints_.Count - 1; i++) {
                Debug.DrawLine(waypoints_[i], waypoints_[i + 1]);
            }
        }
    }
}
}
