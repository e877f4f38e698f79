/*
 * Builds one fog layer over the tile map. Horizontal rails are stacked every rails-distance in
 * world y. Each rail gets an x span from the leftmost and rightmost occupied tiles of nearby rows,
 * padded outward. Pooled fog instances are then laid along each rail. InitializeRails must run
 * before FillRails, because FillRails reads the rail spans that InitializeRails computes.
 */
using Valrarel.Pool;
using System.Collections.Generic;
using UnityEngine;

namespace Priterix.LevelGeneration.Fog
{
    public class FogLayer : MonoBehaviour
    {
        FogParameters parameters_;

        List<FogComponent> rails_;
        List<float> rails_start_;
        List<float> rails_end_;

        public void InitializeFogLayer(FogParameters fog_parameters, Tile[][] map)
        {
            parameters_ = fog_parameters;

            InitializeRails(map);
            FillRails();
        }

        void InitializeRails(Tile[][] map)
        {
            // Row window half-size (6 / 2 = 3 rows) and horizontal padding (20 / 2 = 10 tiles)
            // used when computing rail spans.
            int rail_start_shrink = 6;
            int rail_end_shrink = 20;

            int map_width = map.Length;
            int map_height = map[0].Length;

            // Map rows are two world units tall, so for example a 50-row map with a rails distance
            // of 10 gives ceil(100 / 10) = 10 rails.
            int rails_amount = Mathf.CeilToInt(map_height * 2 / parameters_.pRailsDistance);

            rails_ = new List<FogComponent>(rails_amount);
            rails_start_ = new List<float>(rails_amount);
            rails_end_ = new List<float>(rails_amount);

            for (int i = 0; i < rails_amount; ++i)
            {
                rails_.Add(null);
                // Starts at the widest possible x and ends at 0, so the Min/Max below can only
                // widen spans from real rows.
                rails_start_.Add(map_width * 2f);
                rails_end_.Add(0f);
            }

            for (int j = 0; j < map_height; ++j)
            {
                int start = 0;
                int end = 0;

                // Finds the first and last occupied column in the row; a fully empty row keeps
                // both at 0.
                for (int i = 0; i < map_width; ++i)
                {
                    if (map[i][j] != null)
                    {
                        start = i;
                        break;
                    }
                }

                for (int i = map_width - 1; i >= 0; --i)
                {
                    if (map[i][j] != null)
                    {
                        end = i;
                        break;
                    }
                }

                // Each row contributes to the rails covering rows j-3 to j+3, clamped to the map.
                // For example, j = 20 with a distance of 10 gives ids 17*2/10 = 3 and 23*2/10 = 4,
                // so only rail 3 is updated (the end id is exclusive).
                float rail_start = Mathf.Max(0, j - rail_start_shrink / 2);
                int rail_start_id = (int)(rail_start * 2 / parameters_.pRailsDistance);

                float rail_end = Mathf.Min(map_height - 1, j + (rail_start_shrink / 2));
                int rail_end_id = (int)(rail_end * 2 / parameters_.pRailsDistance);

                // Pads the row's span by 10 tiles on each side and converts it to world units. For
                // example, start 5 and end 40 give -10 and 100.
                float final_start = (start - rail_end_shrink / 2) * 2f;
                float final_end = (end + rail_end_shrink / 2) * 2f;
                for (int i = rail_start_id; i < rail_end_id; ++i)
                {
                    rails_start_[i] = Mathf.Min(rails_start_[i], final_start);
                    rails_end_[i] = Mathf.Max(rails_end_[i], final_end);
                }
            }
        }

        void FillRails()
        {
            ObjectPool pool = ObjectPool.sSingleton;
            Valrarel.Handle.PrefabHandle prefab = parameters_.pPrefabHandle;
            // One random speed is shared by every fog piece in the layer, so all rails drift
            // together.
            float speed = parameters_.pSpeedRange.GetRandomFloat();

            for (int i = 0; i < rails_.Count; ++i)
            {
                // Rail i sits at (i + 1) * rails distance in world y, and each piece adds its own
                // random vertical offset.
                float base_distance = (i + 1) * parameters_.pRailsDistance;

                float current_location_x = rails_start_[i];
                // Pieces are spaced by random horizontal gaps until the rail end is reached. The
                // do-while places at least one piece on every rail, even when the start is past
                // the end.
                do
                {
                    float current_location_y = base_distance + parameters_.pRailOffsetRange.GetRandomFloat();

                    GameObject go = pool.AcquireInstance(prefab, false);
                    go.transform.parent = transform;

                    Vector3 position = new Vector3(current_location_x, current_location_y, 0);
                    go.transform.position = position;
                    FogComponent fog_component = go.GetComponent<FogComponent>();
                    // Each piece wraps between its own rail's start and end.
                    fog_component.InitializeFog(parameters_.pMaterial, speed, parameters_.pColor, rails_start_[i], rails_end_[i]);
                    if (i == 0)
                    {
                        rails_[i] = fog_component;
                    }

                    current_location_x += parameters_.pHorizontalDistanceRange.GetRandomFloat();
                } while (current_location_x < rails_end_[i]);
            }
        }
    }
}
