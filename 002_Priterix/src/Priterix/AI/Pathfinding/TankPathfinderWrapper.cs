/*
 * Keeps an enemy supplied with a path to its current target and tells it which waypoint to steer
 * toward next. Every period_ seconds of Time.unscaledTime2, Update asks pathfinder_ for a path
 * from the last reported client position to target_, and PathFound stores the waypoints when the
 * agent answers. Callers poll GetNextWaypoint each frame with their position, target and
 * seekability check. Those values are kept for the next periodic refresh, and a change of target
 * forces an immediate one. Search state moves from Failed to Pending to Found or Failed, and
 * pHasPath reads both the current and the previous state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Priterix.AI.Pathfinding {
	public class TankPathfinderWrapper : MonoBehaviour {
	    public const float default_dist_tolerance_ = 0.3f;

	    [SerializeField]
		private bool log_to_console_;
		[SerializeField]
		private float period_ = 0.5f;
		[SerializeField]
		private TankPathfinderAgent pathfinder_;

	    public event Action<bool, TankPathfinderWrapper> path_found_callback_;

	    /// <summary>
	    /// Both results start as Failed, so pHasPath is false until the first successful PathFound.
	    /// </summary>
	    private TankPathSearchResult prev_search_result_ = TankPathSearchResult.Failed;
	    private TankPathSearchResult current_search_result_ = TankPathSearchResult.Failed;
	    private List<UnityEngine.Vector3> waypoints_;
	    /// <summary>
	    /// Index of the waypoint being steered toward. PathFound sets it to 1, so waypoints_[index
	    /// - 1] is always a valid segment start whenever pHasPath is true.
	    /// </summary>
	    private int current_waypoint_index_ = -1;
	    private float next_refresh_time_;
	    private float client_tolerance_;
	    private Vector3 client_pos_;
	    private Transform target_;
	    private TargetSeekableCheck seekability_check_;

	    #region Properties

	    public List<Vector3> pWaypoints {
	        get { 
                return waypoints_; 
            }
	    }

	    public bool pHasPath {
	        get { 
                // The old path stays usable while a new request is pending. Found then Pending
                // gives true, but Found then Failed gives false. Two refreshes before an answer
                // (Pending then Pending) also give false.
                return current_search_result_ == TankPathSearchResult.Found || 
                       current_search_result_ == TankPathSearchResult.Pending && prev_search_result_ == TankPathSearchResult.Found; 
            }
	    }

	    public TankPathSearchResult pCurrentSearchResult { get { return current_search_result_; } }
	    #endregion

	    private void OnEnable() {
	        // A random offset in [0, period_) staggers the first refresh of wrappers enabled in
	        // the same frame. Seeding client_pos_ lets a refresh that runs before the first
	        // GetNextWaypoint call search from this object.
	        next_refresh_time_ = Time.unscaledTime2 + UnityEngine.Random.Range(0, period_);
	        client_pos_ = transform.position;
	    }

	    private void Update() {
	        // No path is ever requested until Tank.sSingleton reports pIsLoaded.
	        if(Tank.sSingleton.pIsLoaded && Time.unscaledTime2 > next_refresh_time_) {
                next_refresh_time_ = Time.unscaledTime2 + period_;
                RefreshPath();
            }
	    }

        public bool GetNextWaypoint(Vector2 current_position, float tolerance, Transform target, TargetSeekableCheck seekability_check, out Vector2 waypoint) {
            // These stored values are what the next periodic RefreshPath uses, so every search
            // starts from the position reported by the latest call.
            this.seekability_check_ = seekability_check;
	        this.client_tolerance_ = tolerance;
	        this.client_pos_ = current_position;
            
            // Reprocess if target has changed.
	        if(this.target_ != target) {
	            this.target_ = target;
                RefreshPath();
            }

	        // No path! Return the last client pos - because we just wait where we are.
	        if(!pHasPath) {
                // With no path, the caller is told to hold its last reported position. The z of
                // client_pos_ is dropped by the Vector2 conversion.
                waypoint = client_pos_;
	            if(log_to_console_) {
                    Debug.Log("Has no path");
	            }
            }
            // Single path case.
            else if(waypoints_.Count == 1) {
                waypoint = waypoints_[0];
                if(log_to_console_) {
                    Debug.Log("1 waypoint");
                }
	        }
            // We still haven't reached the way point.
            else if(current_waypoint_index_ < waypoints_.Count && 
                    !PassedPoint(waypoints_[current_waypoint_index_ - 1], waypoints_[current_waypoint_index_], current_position)) {
                waypoint = waypoints_[current_waypoint_index_];
                if(log_to_console_) { 
                    Debug.Log("Waypoint -> " + current_waypoint_index_ + " of " + waypoints_.Count);
                }
            }
            // Reached the last waypoint, go to the next.
            else if(current_waypoint_index_ < waypoints_.Count - 1) {
                current_waypoint_index_++;
                waypoint = waypoints_[current_waypoint_index_];
                if(log_to_console_) {
                    Debug.Log("New waypoint -> " + current_waypoint_index_ + " of " + waypoints_.Count);
                }
            }
            else {
                // Past the final waypoint, the caller is steered straight at the target's live
                // position.
                waypoint = target.position;
                if(log_to_console_) {
                    Debug.Log("Should have reached.");
                }
	        }

	        if(log_to_console_) { 
		        Debug.Log("Has path: " + pHasPath + " from " + current_position + " TL : " + tolerance + " -> " + waypoint);
	        }

			return pHasPath;
		
        }

		/// <summary>
		/// Reports a pass once the client is on or beyond the line through finish_pos perpendicular
		/// to the segment. With start (0,0) and finish (10,0), a client at (9,5) gives
		/// (-10,0)·(-1,5)=10 (not passed), while (11,0) gives -10 (passed). Sideways offset never
		/// matters.
		/// </summary>
		private bool PassedPoint(Vector2 start_pos, Vector2 finish_pos, Vector2 current_pos) {
		    return Vector2.Dot(start_pos - finish_pos, current_pos - finish_pos) <= 0;
        }

		private void RefreshPath() {
            // Swap prev to current
		    prev_search_result_ = current_search_result_;
            // Try to request a path.
		    var success = false;
            if (transform != null && target_ != null) {
                // A null seekability check counts as always seekable.
                if(seekability_check_ == null || seekability_check_()) {
                    // Pending before the request, so an answer that FindPath gives at once stands.
                    current_search_result_ = TankPathSearchResult.Pending;
                    if(pathfinder_.FindPath(client_pos_, target_.position, PathFound)) {
                        success = true;
                    }
                }
            }
		    if (success) {
                if (log_to_console_) {
                    Debug.Log("Path pending.");
                }
		    }
		    else {
		        // A rejected request drops pHasPath at once. The old waypoints_ stay stored but
		        // are ignored.
		        current_search_result_ = TankPathSearchResult.Failed;
                if (log_to_console_) {
                    Debug.LogError("Pathfinding request failed.");
                }
            }
        }

        private void PathFound(bool success, TankPathfinderAgent pathfinder_) {
		    if (success) {
                current_search_result_ = TankPathSearchResult.Found;
                current_waypoint_index_ = 1;
                waypoints_ = pathfinder_.GetWaypoints();

		        if (log_to_console_) {
		            Debug.Log("Path found.");
		        }
		    }
		    else {
                current_search_result_ = TankPathSearchResult.Failed;
                if (log_to_console_) {
		            Debug.LogWarning("No path found.");
		        }
		    }

		    // Subscribers are notified on both success and failure, and only after the state is
		    // updated, so they read the new pHasPath.
		    if (path_found_callback_ != null) {
		        path_found_callback_(success, this);
		    }
		}

        private void OnDrawGizmosSelected() {
            if(pHasPath) {
                Gizmos.color = Color.green;
                for(int i = 1; i < waypoints_.Count; i++) {
                    Gizmos.DrawLine(waypoints_[i - 1], waypoints_[i]);
                }
            }
        }
	}
}
