/*
 * Holds a tile's main visual transform; Reset and its event handler both clear it to null, and the
 * handler ignores its sender and parameter.
 */
using UnityEngine;

namespace Priterix.LevelGeneration.Environment
{
    public class TileComponent : MonoBehaviour
    {
        public Transform pMainVisualTransform { get; set; }
        public void Reset()
        {
            pMainVisualTransform = null;
        }
        public void Reset_EventHandler (object sender, object parameter)
        {
            Reset();
        }
    }
}
