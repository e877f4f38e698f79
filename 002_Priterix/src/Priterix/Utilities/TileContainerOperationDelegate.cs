/*
 * Void callback shape given a generator capsule and a data collection.
 */
using Priterix.LevelGeneration;

namespace Priterix.Utilities
{
    public delegate void TileContainerOperationDelegate(TileContainerGeneratorCapsule capsule, TileContainerDataCollection data_collection);
}
