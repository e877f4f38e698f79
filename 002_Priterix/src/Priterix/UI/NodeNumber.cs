/*
 * Attaches a plain integer, nodeNumber, to a game object so other scripts can read it.
 */
using UnityEngine;

namespace Priterix.UI
{
    public class NodeNumber : MonoBehaviour
    {
        public int nodeNumber;
    }
}
