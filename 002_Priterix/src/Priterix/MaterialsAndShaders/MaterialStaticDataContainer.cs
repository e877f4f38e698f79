/*
 * Keeps one scene-wide holder of the shared material references plus two registries that feed
 * stencil masking. Masks take up to eight fixed slots, and the slot index handed back to each mask
 * is what identifies it later. Material maskers register in a list that Update prunes of destroyed
 * entries and passes to the MaterialsManagerAsset every frame, so a masker's effect lasts only
 * while it stays registered. Other code reaches the instance through sSingleton, which looks it up
 * differently in play mode and in the editor.
 */
using UnityEngine;

using System.Collections.Generic;
using Valrarel.Utilities;

namespace Priterix.MaterialsAndShaders
{
    [ExecuteInEditMode]
    public class MaterialStaticDataContainer : MonoBehaviour
    {
        [SerializeField]
        MaterialsManagerAsset materials_asset_;

        [SerializeField]
        Material spritelit_disabled_;
        [SerializeField]
        Material spritelit_whole_area_interpolated_;
        [SerializeField]
        Material spritelit_ground_wall_point_;
        [SerializeField]
        Material spritelit_ground_point_;
        [SerializeField]
        Material spritelit_roof_point_;

        [SerializeField]
        Material spriteunlit_disabled_;
        [SerializeField]
        Material spriteunlit_whole_area_interpolated_;
        [SerializeField]
        Material spriteunlit_ground_wall_point_;
        [SerializeField]
        Material spriteunlit_ground_point_;

        [SerializeField]
        Material enemy_corpse_material_;

        [SerializeField]
        Material destructible_corpse_material_;

        private const int kMaxMaskCount = 8;
        /// <summary>
        /// Fixed-size slot table; a null entry marks a free slot, and a mask's slot number stays
        /// stable until it is unregistered.
        /// </summary>
        MaskComponent[] masks_ = new MaskComponent[kMaxMaskCount];


        /// <summary>
        /// Registered maskers; entries may become destroyed objects, which Update removes before
        /// the list is used.
        /// </summary>
        List<MaterialMaskerComponent> material_maskers_ = new List<MaterialMaskerComponent>();


        private static MaterialStaticDataContainer sPrivateSingleton = null;
        private static MaterialStaticDataContainer sEditorPrivateSingleton = null;
        /// <summary>
        /// In play mode this returns only what Awake stored, so it is null until Awake has run. In
        /// the editor the first scene search is cached and repeated only while the cache is null.
        /// </summary>
        public static MaterialStaticDataContainer sSingleton
        {
            get
            {
                if (Application.isPlaying)
                {
                    return sPrivateSingleton;
                }
                else if (sEditorPrivateSingleton == null)
                {
                    sEditorPrivateSingleton = FindObjectOfType(typeof(MaterialStaticDataContainer)) as MaterialStaticDataContainer;
                }
                return sEditorPrivateSingleton;
            }
        }
        /// <summary>
        /// Stores the latest awakened instance; if two exist, the last one to wake wins.
        /// </summary>
        private void Awake()
        {
            sPrivateSingleton = this;
        }

        public MaterialsManagerAsset pMaterialsAsset
        {
            get { return materials_asset_; }
        }
        public Material pSpriteLitDisabled
        {
            get { return spritelit_disabled_; }

        }
        public Material pSpriteLitWholeAreaInterpolated
        {
            get { return spritelit_whole_area_interpolated_; }
        }
        public Material pSpriteLitGroundWallPoint
        {
            get { return spritelit_ground_wall_point_; }
        }
        public Material pSpriteLitGroundPoint
        {
            get { return spritelit_ground_point_; }
        }
        public Material pSpriteLitRoofPoint
        {
            get { return spritelit_roof_point_; }
        }
        public Material pSpriteUnlitDisabled
        {
            get { return spriteunlit_disabled_; }

        }
        public Material pSpriteUnlitWholeAreaInterpolated
        {
            get { return spriteunlit_whole_area_interpolated_; }
        }
        public Material pSpriteUnlitGroundWallPoint
        {
            get { return spriteunlit_ground_wall_point_; }
        }
        public Material pSpriteUnlitGroundPoint
        {
            get { return spriteunlit_ground_point_; }
        }
        public Material pEnemyCorpseMaterial
        {
            get { return enemy_corpse_material_; }
        }
        public Material pDestructibleCorpseMaterial
        {
            get { return destructible_corpse_material_; }
        }

        /// <summary>
        /// Takes the lowest free slot, so after masks at 0 and 1 register and 0 unregisters, the
        /// next mask gets 0 again. When all eight slots are taken it logs an error and returns -1.
        /// </summary>
        public int RegisterMask(MaskComponent mask)
        {
            for (int index = 0; index < masks_.Length; index++)
            {
                if (masks_[index] == null)
                {
                    masks_[index] = mask;
                    return index;
                }
            }
            Debug.LogError(string.Concat("Mask capacity is full! couldn't register '", LogUtility.GetComponentFullName(mask), "'"));
            return -1;
        }
        /// <summary>
        /// Finds the slot by unique name rather than by reference, so when two registered masks
        /// share a name, the one in the lower slot is cleared.
        /// </summary>
        public void UnregisterMask(MaskComponent mask)
        {
            int mask_index = GetMaskIndex(mask.pMaskUniqueName);
            if(mask_index == -1)
            {
                Debug.LogError("Unregistering mask failed!");
                return;
            }
            masks_[mask_index] = null;
        }
        /// <summary>
        /// Scans slots in order and returns the first match. On no match it logs an error as well
        /// as returning -1, so callers do not need to log again.
        /// </summary>
        public int GetMaskIndex(string mask_unique_name)
        {
            for (int index = 0; index < masks_.Length; index++)
            {
                MaskComponent mask = masks_[index];
                if(mask!= null && mask.pMaskUniqueName== mask_unique_name)
                {
                    return index;
                }
            }
            Debug.LogError("No mask found with unique name : '" + mask_unique_name + "'");
            return -1;
        }
        /// <summary>
        /// Ignores duplicates with a plain log, so registering twice needs only one unregister.
        /// </summary>
        public void RegisterMaterialMasker(MaterialMaskerComponent material_masker)
        {
            if(material_maskers_.Contains(material_masker))
            {
                Debug.Log("Material masker already exists in the list! '"+ LogUtility.GetComponentFullName(material_masker)+"'");
                return;
            }
            material_maskers_.Add(material_masker);
        }
        public void UnregisterMaterialMasker(MaterialMaskerComponent material_masker)
        {
            material_maskers_.Remove(material_masker);
        }

        /// <summary>
        /// Runs in the editor too, since the class executes in edit mode, which keeps stencil
        /// values live while editing.
        /// </summary>
        void Update()
        {
            //remove null maskers
            for (int masker_index = material_maskers_.Count - 1; masker_index >= 0; masker_index--)
            {
                // The loop runs backwards so RemoveAt does not shift entries that are still to be
                // checked; the null test is also true for maskers whose objects were destroyed.
                if(material_maskers_[masker_index]== null)
                {
                    material_maskers_.RemoveAt(masker_index);
                }
            }
            // Needs materials_asset_ assigned; it pushes the pruned list every frame.
            materials_asset_.UpdateMaterialsMaskState(material_maskers_);
        }
    }
}
