/*
 * Extension helpers for reading tile maps indexed as map[x][y] and lists of tiles. Lookups return
 * null outside the map. Each Check method returns a caller-chosen value for null tiles, so
 * neighbor tests off the edge or on empty cells need no separate null handling. FindTiles scans
 * the whole map with a predicate that receives each cell's coordinates.
 */
using System.Collections.Generic;
using UnityEngine;
using Priterix.GameManager;
using Priterix.LevelGeneration.Environment;
using Priterix.Utilities;

namespace Priterix.LevelGeneration
{
    public static class TileExtensions
    {
        public static char GetCharacter(this Tile tile_data)
        {
            // A null tile is shown with the NotSetYet character.
            if (tile_data == null) return TilePhysicExtensions.GetCharacter(TilePhysicEnum.NotSetYet);
            return tile_data.pTilePhysicEnum.GetCharacter();
        }

        public static int GetMapWidth(this Tile[][] map)
        {
            return map.Length;
        }

        public static int GetMapHeight(this Tile[][] map)
        {
            // Height is taken from the first column, so the map is treated as rectangular; an
            // empty map has height 0.
            return (map.Length >= 1) ? map[0].Length : 0;
        }

        /// <summary>
        /// Linear search with Unity's Vector2 equality; returns null if no tile is at the location.
        /// </summary>
        public static Tile FindTile(this List<Tile> tiles, Vector2 location)
        {
            return tiles.Find(tile =>
            {
                return tile.pLocation == location;
            });
        }

        public static Tile FindTile(this List<Tile> tiles, int x, int y)
        {
            return FindTile(tiles, new Vector2(x, y));
        }

        public static Tile FindTile(this Tile[][] map, Vector2 location)
        {
            // The casts truncate toward zero, so (2.7, 3.2) reads map[2][3].
            return map.FindTile((int)location.x, (int)location.y);
        }

        public static Tile FindTile(this Tile[][] map, int x, int y)
        {
            var map_width = map.GetMapWidth();
            var map_height = map.GetMapHeight();

            // Any index outside width or height gives null instead of an exception.
            if (x < 0 || x >= map_width || y < 0 || y >= map_height)
            {
                return null;
            }

            return map[x][y];
        }
        public static List<Tile> FindTiles(this Tile[][] map, RoomComponent tile_container, TileTypeEnum tile_type_enum)
        {
            return map.FindTiles(
                (int x, int y, Tile tile) =>
            {
                return (tile.GetTileTypeEnum() == tile_type_enum && tile.GetRoom() == tile_container);
            });
        }
        /// <summary>
        /// Visits columns and then rows. Null cells are passed to the predicate too, and are added
        /// if it accepts them.
        /// </summary>
        public static List<Tile> FindTiles(this Tile[][] map, TileFindPredicate predicate)
        {
            var result = new List<Tile>();

            for (int i = 0; i < map.Length; i++)
            {
                for (int j = 0; j < map[i].Length; j++)
                {
                    var current_tile = map[i][j];

                    var is_match = predicate(i, j, current_tile);

                    if (is_match)
                    {
                        result.Add(current_tile);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// The null_value default of false makes a missing tile fail the test unless the caller
        /// says otherwise.
        /// </summary>
        public static bool CheckTilePhysicEnum(this Tile tile, TilePhysicEnum tile_physic_enum, bool null_value = false)
        {
            if (tile == null)
            {
                return null_value;
            }
            return tile.pTilePhysicEnum == tile_physic_enum;
        }
        public static bool CheckInitialTilePhysicEnum(this Tile tile, TilePhysicEnum tile_physic_enum, bool null_value)
        {
            if (tile == null)
            {
                return null_value;
            }
            return tile.pInitialTilePhysicEnum == tile_physic_enum;
        }

        public static bool CheckTileTypeEnum(this Tile tile, TileTypeEnum tile_type_enum, bool null_value = false)
        {
            if (tile == null)
            {
                return null_value;
            }
            return tile.pTileTypeEnum == tile_type_enum;
        }

        public static bool CheckMinimapState(this Tile tile, TilePhysicEnum physic_enum, bool null_value = false)
        {
            if (tile == null)
            {
                return null_value;
            }
            return tile.pMinimapState == physic_enum;
        }

        public static TileTypeEnum GetTileTypeEnum(this Tile tile)
        {
            if (tile == null)
            {
                // A null tile reads as Nothing.
                return TileTypeEnum.Nothing;
            }
            return tile.pTileTypeEnum;
        }
    }
}
