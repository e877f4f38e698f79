/*
 * Serialized settings shared by the minimap code: prefab handles for the minimap and its gizmos,
 * the pixel density, the tile colours, and lookup lists that map gizmo kinds to sprites and
 * colours. The loader and MinimapComponent only read these values; CreateGizmo is the one method
 * that creates objects.
 */
using Valrarel.Handle;
using UnityEngine;
using System.Collections.Generic;
using Priterix.LevelGeneration.Exploration;
using Valrarel;

namespace Priterix.LevelGeneration.Link
{
    public class LinkParametersAsset : ScriptableObject
    {
        [SerializeField]
        private PrefabHandle minimap_prefab;

        [SerializeField]
        private PrefabHandle gizmo_prefab_;

        /// <summary>
        /// Used both as the texture pixels per tile and as the sprite pixels-per-unit. A value of 0
        /// would make zero-sized textures.
        /// </summary>
        [SerializeField]
        private int pixels_per_unit = 1;

        [SerializeField]
        private Color ground_tile_color_;

        [SerializeField]
        private Color wall_tile_color_;

        /// <summary>
        /// Paired with wall_tile_color_ to form the checker pattern in wall tiles.
        /// </summary>
        [SerializeField]
        private Color wall_tile_color_2_;

        /// <summary>
        /// Overrides the ground and wall colours for every pixel of a door tile.
        /// </summary>
        [SerializeField]
        private Color door_tile_color_;

        [PairPropertyDrawer(1, 0.6f)]
        [SerializeField]
        private List<GizmoSpritePair> gizmos_sprite_;

        [PairPropertyDrawer(1, 0.6f)]
        [SerializeField]
        private List<GizmoColorPair> gizmos_color_;

        /// <summary>
        /// Returns the sprite of the first pair whose key matches; if several pairs share a key,
        /// the earlier entry wins.
        /// </summary>
        public Sprite GetGizmoSprite(GizmoSpriteEnum gizmo)
        {
            GizmoSpritePair result = gizmos_sprite_.Find((GizmoSpritePair pair) => { return pair.pPair1 == gizmo; });
            return result.pPair2;
        }

        /// <summary>
        /// Looks colours up in the same way as GetGizmoSprite: the first matching pair wins.
        /// </summary>
        public Color GetGizmoColor(GizmoColorEnum gizmo)
        {
            GizmoColorPair result = gizmos_color_.Find((GizmoColorPair pair) => { return pair.pPair1 == gizmo; });
            return result.pPair2;
        }

        /// <summary>
        /// Acquires a named instance of the gizmo prefab and returns its MinimapGizmoComponent. The
        /// object is not parented here; the caller or the minimap does that.
        /// </summary>
        public MinimapGizmoComponent CreateGizmo(string gizmo_name)
        {
            GameObject game_object = gizmo_prefab_.AcquireInstance(gizmo_name);
            
            MinimapGizmoComponent gizmo_component = game_object.GetComponent<MinimapGizmoComponent>();
            return gizmo_component;
        }

        public PrefabHandle pMinimapPrefab
        {
            get
            {
                return minimap_prefab;
            }
        }

        public int pPixelsPerUnit
        {
            get
            {
                return pixels_per_unit;
            }
        }

        public Color pGroundTileColor
        {
            get {
                return ground_tile_color_;
            }
        }

        public Color pWallTileColor
        {
            get
            {
                return wall_tile_color_;
            }
        }

        public Color pWallTileColor2
        {
            get
            {
                return wall_tile_color_2_;
            }
        }

        public Color pDoorTileColor
        {
            get
            {
                return door_tile_color_;
            }
        }
    }
}
