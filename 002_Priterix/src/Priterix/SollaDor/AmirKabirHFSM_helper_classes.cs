/*
 * Lays a trail of footprints along a path and fades it out over time. BeginChase picks random
 * walkable ground tiles in the intermediate claimed rooms, then asks the pathfinder for a route
 * from the last footprint to the goal through them. PathFound smooths that route and places
 * footprint clones every pace_length_. Update then plays the vanishing animation along footprints_
 * over time_ and locks the final door once time_ has passed. ReachedSecondCutscene unlocks the
 * door and destroys the object.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Valrarel;
using Valrarel.Spawn;

using Valrarel.Utilities;

using Priterix.AI.Pathfinding;
using Priterix.LevelGeneration;
using Priterix.LevelGeneration.KeyMaker;
using Priterix.Morta;
using Priterix.LevelGeneration.Smith;
using Priterix.LevelGeneration.Environment;

namespace Priterix.SollaDor {
    public static class BalagooFootprintAnimatorStates {
        public static readonly int sNormal = Animator.StringToHash("Balagoo Footprint - Normal");
        public static readonly int sVanishing = Animator.StringToHash("Balagoo Footprint - Vanishing");
    }

    public class BalagooFootprintManager : MonoBehaviour {
        public const int max_jazz_tile_tries_ = 100;

        [SerializeField] private float time_, pace_length_;
        [SerializeField] private List<float> jazz_chance_per_room_;
        [SerializeField] private TankHintedPathfinderAgent pathfinder_;
        [SerializeField] private Pathfinding.SimpleSmoothModifier smooth_modifier_;
        /// <summary>
        /// A negative value means no chase is running, so both Update branches are skipped until
        /// BeginChase sets it. It is reset once the door locks, so that lock happens only once.
        /// </summary>
        private float start_time_ = -100f;
        private DoorComponentBase final_door_;
        [SerializeField] private List<SpriteRenderer> footprints_;
        private List<Vector3> waypoints_;
        private int last_vanishing_footprint_;

        public void BeginChase(List<RoomComponent> claimed_rooms_, Vector3 goal, DoorComponentBase final_door) {
            start_time_ = Time.pLevel.pTime;
            final_door_ = final_door;
            List<Pair<RoomComponent, Vector3>> jazz_tiles = new List<Pair<RoomComponent, Vector3>>();
            // The first and last claimed rooms get no jazz points; with fewer than three rooms,
            // jazz_tiles stays empty.
            for (int i = 1; i < claimed_rooms_.Count - 1; i++) {
                List<Tile> tiles = claimed_rooms_[i].GetTiles();
                int jazz_points_for_this_room = RandomUtility.GetRandomIndexByChanceList(jazz_chance_per_room_);
                for (int j = 0; j < jazz_points_for_this_room; j++) {
                    bool found_walkable_tile = false;
                    // Allows up to 100 random picks per point, and tiles can repeat. If no
                    // walkable ground tile is found, a warning is logged and the room gets fewer
                    // points.
                    for (int k = 0; k < max_jazz_tile_tries_; k++) {
                        var tile = RandomUtility.GetRandomItem(tiles);
                        if (tile.pTileTypeEnum == TileTypeEnum.Ground && Tank.sSingleton.IsWalkable(claimed_rooms_[i], tile.transform.position)) {
                            jazz_tiles.Add(new Pair<RoomComponent, Vector3>(claimed_rooms_[i], tile.transform.position));
                            found_walkable_tile = true;
                            break;
                        }
                    }
                    if (found_walkable_tile == false) {
                        LogUtility.Log(LogUtility.GetComponentFullName(this), "Could not find walkable tile for balagoo's jazz-point", LogTypeEnum.Warning);
                    }
                }
            }
            // footprints_ must not be empty. The path starts at its last entry, and its first
            // entry is the template that CreateFootprint clones.
            pathfinder_.FindPath(footprints_[footprints_.Count - 1].transform.position, goal, claimed_rooms_, jazz_tiles, PathFound);
        }

        private void PathFound(bool result, TankHintedPathfinderAgent agent) {
            if(result) {
                waypoints_ = agent.GetWaypoints();
            } else {
                throw new Exception("Can't find any path from start to goal!");
            }

            smooth_modifier_.SmoothSimple(waypoints_);

            // residue is the distance still to walk before the next footprint, carried across
            // waypoints. Example with pace_length_ 1 and waypoints (0,0), (2.5,0), (2.5,1): prints
            // go at (1,0) and (2,0) and residue becomes 0.5. The next print goes at (2.5,0.5),
            // leaving residue at 0.5 again.
            Vector3 last_decided_point = waypoints_[0];
            float residue = pace_length_;
            for (int i = 0; i < waypoints_.Count - 1; i++) {
                while ((waypoints_[i+1] - last_decided_point).magnitude > residue) {
                    var direction = (waypoints_[i + 1] - waypoints_[i]).normalized;
                    var next_point = last_decided_point + ((waypoints_[i + 1] - last_decided_point).normalized * residue);
                    this.CreateFootprint(direction, next_point);
                    last_decided_point = next_point;
                    residue = pace_length_;
                }
                residue -= (waypoints_[i+1] - last_decided_point).magnitude;
                last_decided_point = waypoints_[i+1];
                
            }
        }

        private void CreateFootprint(Vector3 right_dir, Vector3 pos) {
            var spriteRenderer = GameObject.Instantiate(footprints_[0].transform.parent.gameObject).GetComponentInChildren<SpriteRenderer>();
            spriteRenderer.transform.parent.parent = this.transform;
            spriteRenderer.transform.right = right_dir;
            spriteRenderer.transform.parent.position = pos;
            spriteRenderer.gameObject.SetActive(true);
            footprints_.Add(spriteRenderer);
        }

        void Update() {
            if (start_time_ >= 0f && Time.pLevel.pTime - start_time_ > time_) {
                final_door_.SetLock(true);
                start_time_ = -100f;
            } else if (start_time_ > 0f) {
                // Footprints vanish in list order at a rate of footprints_.Count per time_. With
                // 50 footprints and time_ 10, indices 0 to 20 have vanished after 4 seconds.
                float animation_progress = ((Time.pLevel.pTime - start_time_) * footprints_.Count) / time_;
                int animation_max = Mathf.FloorToInt(animation_progress);
                while (last_vanishing_footprint_ <= animation_max) {
                    footprints_[last_vanishing_footprint_].transform.parent.GetComponent<Animator>().Play(BalagooFootprintAnimatorStates.sVanishing);
                    last_vanishing_footprint_ = last_vanishing_footprint_ + 1;
                }
            }
        }

        public void ReachedSecondCutscene() {
            final_door_.SetLock(false);
            Destroy(this.gameObject);
        }

        void OnDrawGizmos() {
            if (waypoints_ != null) {
                for (int i = 0; i < waypoints_.Count - 1; i++) {
                    Gizmos.color = Color.green;
                    Gizmos.DrawLine(waypoints_[i], waypoints_[i + 1]);
                }
            }
        }
    }
    
    [Serializable]
    public class MortaPlaceEnemyPatternAssetPair : Pair<MortaPlacesEnum, EnemySpawnPattern[]> {}
}
