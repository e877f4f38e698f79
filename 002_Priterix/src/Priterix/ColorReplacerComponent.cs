/*
 * Declares a serializable color replacement entry and a component that holds a material property
 * setter. Neither type defines any methods.
 */
using UnityEngine;


namespace Priterix
{
    [System.Serializable]
    public class ColorReplaceItem
    {
        [SerializeField]
        private bool enabled_;

        [SerializeField]
        private Color source_;

        [SerializeField]
        private Color target_;

    }

    public class ColorReplacerComponent : MonoBehaviour
    {
        [SerializeField]
        private MaterialPropertyBlockSetterComponent material_medium_;
    }
}
