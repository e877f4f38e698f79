/*
 * Declares a component with no fields or methods of its own.
 */
using UnityEngine;

namespace Priterix.Save {
    public class SaveManagerComponent : MonoBehaviour {
    }
}
