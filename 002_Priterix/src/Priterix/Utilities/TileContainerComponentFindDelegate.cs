/*
 * Parameterless callback shape that returns a RoomComponent when invoked.
 */
using UnityEngine;
using Priterix.LevelGeneration;

namespace Priterix.Utilities
{
    public delegate RoomComponent TileContainerFindDelegate();
}
