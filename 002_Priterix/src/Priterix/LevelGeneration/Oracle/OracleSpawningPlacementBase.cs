/*
 * Component on a spawned prefab that takes over placing it at its layout point.
 */
using UnityEngine;
using Priterix.LevelGeneration.Copenhagen;

namespace Priterix.LevelGeneration.Oracle {
    public abstract class OracleSpawningPlacementBase : MonoBehaviour {
        public abstract void Place(LayoutPointNode point);
    }
}
