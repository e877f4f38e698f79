/*
 * Keeps the object carrying this component alive when new scenes load.
 */
using UnityEngine;

namespace Valrarel
{
    public class DontDestroyComponent : MonoBehaviour
    {
        private void Awake()
        {
            DontDestroyOnLoad(gameObject);
        }
    }
}
