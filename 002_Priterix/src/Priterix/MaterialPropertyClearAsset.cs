/*
 * Asset holding inspector-assigned references to several materials and material lists; the class
 * has no logic, and its private fields are reachable only through serialization.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Priterix
{
    public class MaterialPropertyClearAsset : ScriptableObject
    {
        [SerializeField]
        Material camera_box_;

        [SerializeField]
        Material pixel_perfect_;

        [SerializeField]
        List<Material> sprite_generals_;

        [SerializeField]
        List<Material> sprite_general_strokes_;
        
        [SerializeField]
        List<Material> materials_with_tint_;

        [SerializeField]
        List<Material> vertical_cuts_;
    }
}
