/*
 * Pairs a grid location, stored as a Vector2, with a tile type; both properties are set only by
 * the constructor.
 */
using UnityEngine;

namespace Priterix.LevelGeneration.Environment
{
    public class TileLocationTypePair
    {
        public TileLocationTypePair(Vector2 location, TileTypeEnum type)
        {
            pLocation = location;
            pType = type;
        }

        public Vector2 pLocation { get; private set; }
        public TileTypeEnum pType { get; private set; }
    }
}
