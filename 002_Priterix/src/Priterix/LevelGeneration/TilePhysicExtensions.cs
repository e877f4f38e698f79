/*
 * Converts tile physics values to a display character and to a tile type. A wall becomes a Wall
 * only when the tile at j-1 in the same column is ground, and otherwise a Roof. Values outside the
 * handled cases throw.
 */
using UnityEngine;
using Priterix.LevelGeneration.Environment;

namespace Priterix.LevelGeneration
{
    public static class TilePhysicExtensions
    {
        public static char GetCharacter(this TilePhysicEnum tile_type)
        {
            switch (tile_type)
            {
                case TilePhysicEnum.Ground:
                    return 'G';
                case TilePhysicEnum.Wall:
                    return 'W';
                case TilePhysicEnum.NotSetYet:
                    return '-';
                default:
                    throw new System.NotImplementedException();
            }
        }
        /// <summary>
        /// Called with map indices, which appear in the error message when the physics value is
        /// still NotSetYet.
        /// </summary>
        public static TileTypeEnum ToTileTypeEnum(this TilePhysicEnum tile_physic_enum, Tile[][] map, int i, int j)
        {
            switch (tile_physic_enum)
            {
                case TilePhysicEnum.NotSetYet:
                    throw new System.Exception("Tile[" + i + "][" + j + "] TilePhysicEnum isn't set yet." + "It doesn't have TileTypeEnum");
                case TilePhysicEnum.Ground:
                    return TileTypeEnum.Ground;
                case TilePhysicEnum.Wall:
                    {

                        // A wall at j 0, or one whose tile at j-1 is null or not ground, becomes a
                        // Roof.
                        if ((j > 0) && (map[i][j - 1].CheckTilePhysicEnum(TilePhysicEnum.Ground, false)))
                            return TileTypeEnum.Wall;
                        else
                            return TileTypeEnum.Roof;
                    }
                default:
                    throw new System.NotImplementedException();
            }
        }

        /// <summary>
        /// Returns false for any neighbor outside the map, checking rows against the first column's
        /// length.
        /// </summary>
        private static bool IsNeighborOfType(TilePhysicEnum[][] map, int i, int j, int i_offset, int j_offset, TilePhysicEnum requested_type)
        {
            var n_i = i + i_offset;
            var n_j = j + j_offset;
            if (map.Length <= n_i || n_i < 0 || map[0].Length <= n_j || n_j < 0)
            {
                return false;
            }
            return map[n_i][n_j] == requested_type;
        }
    }
}
