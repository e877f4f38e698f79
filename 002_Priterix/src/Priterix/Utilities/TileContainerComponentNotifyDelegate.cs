/*
 * Void callback shape receiving a RoomComponent as its tile container argument.
 */
using UnityEngine;
using Priterix.LevelGeneration;

namespace Priterix.Utilities
{
    public delegate void TileContainerLoadedDelegate(RoomComponent tile_container);
}
