/*
 * MonoBehaviour that places an edge sprite under a tile object. Each initializer parents the edge
 * to the tile, sets its local offset and rotation, and assigns a sprite to the SpriteRenderer on
 * the same GameObject.
 */
using System;
using UnityEngine;



namespace Priterix.LevelGeneration.Environment
{
    public class RoofEdgeComponent : MonoBehaviour
    {
        #region RoofEdgeComponent
        /// <summary>
        /// Local offset is (i_offset, j_offset) times 0.25 times 2, so i_offset = 1 and j_offset =
        /// -1 give (0.5, -0.5). The render order argument is not used here.
        /// </summary>
        public void InitializeTempleRoofEdge(GameObject parent_tile_game_object, Sprite sprite, int i_offset, int j_offset, Quaternion rotation, RenderOrderEnum render_order_enum)
        {
            transform.parent = parent_tile_game_object.transform;

            transform.localPosition = new Vector2(i_offset * 0.25f, j_offset * 0.25f) * 2.0f;

            transform.rotation = rotation;

            GetComponent<SpriteRenderer>().sprite = sprite;
        }

        public void InitializeCaveRoofSideEdge(GameObject parent_tile_game_object, Sprite sprite, int i_offset, int j_offset, Quaternion rotation)
        {
            transform.parent = parent_tile_game_object.transform;

            // The x step is twice the y step: i_offset = 1 and j_offset = 1 give (1, 0.5).
            transform.localPosition = new Vector2(i_offset * 0.5f, j_offset * 0.25f) * 2.0f;

            transform.rotation = rotation;

            GetComponent<SpriteRenderer>().sprite = sprite;
        }

        public void InitializeCaveRoofTopEdge(GameObject parent_tile_game_object, Sprite sprite, int i_offset)
        {
            transform.parent = parent_tile_game_object.transform;

            // Top edges sit at local y 1; x is i_offset * 0.5, so i_offset = -1 gives (-0.5, 1).
            transform.localPosition = new Vector2(i_offset * 0.25f, 0.5f) * 2.0f;

            transform.rotation = Quaternion.identity;

            GetComponent<SpriteRenderer>().sprite = sprite;
        }

        /// <summary>
        /// Side wall edges sit at the tile's origin with no rotation.
        /// </summary>
        public void InitializeCaveSideWallEdge(GameObject parent_tile_game_object, Sprite sprite)
        {
            transform.parent = parent_tile_game_object.transform;

            transform.localPosition = Vector2.zero;

            transform.rotation = Quaternion.identity;

            GetComponent<SpriteRenderer>().sprite = sprite;
        }
        #endregion
    }
}
