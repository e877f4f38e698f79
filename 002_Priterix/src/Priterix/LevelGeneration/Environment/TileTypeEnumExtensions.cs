/*
 * Maps tile types to physics categories: Ground and Nothing count as Ground physics, Wall and Roof
 * as Wall physics, and any other value throws NotImplementedException, so new types need a case
 * here.
 */
using System;
using UnityEngine;

namespace Priterix.LevelGeneration.Environment
{
    public static class TileTypeEnumExtensions
    {
        public static TilePhysicEnum GetPhysicEnum(this TileTypeEnum tile_type)
        {
            switch (tile_type)
            {
                case TileTypeEnum.Ground:
                case TileTypeEnum.Nothing:
                    return TilePhysicEnum.Ground;
                case TileTypeEnum.Wall:
                case TileTypeEnum.Roof:
                    return TilePhysicEnum.Wall;
                default:
                    throw new NotImplementedException();
            }
        }
    }
}
