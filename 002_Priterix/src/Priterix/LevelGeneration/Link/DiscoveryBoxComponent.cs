/*
 * Fits a 2D box collider inside a room's area, one tile in from every side, and parents the object
 * to that room. The area is shrunk by 2 and shifted by 1, so the centre stays put: a 10×8 area at
 * (0,0) becomes 8×6 at (1,1), still centred at (5,4).
 */
using UnityEngine;

namespace Priterix.LevelGeneration.Link
{
    public class DiscoveryBoxComponent : MonoBehaviour
    {

        [SerializeField]
        private BoxCollider2D box_collider_;

        private RoomComponent tile_container_;
        private bool is_discovered_;

        public void Initialize(RoomComponent tile_container)
        {
            tile_container_ = tile_container;
            // size adjusted due to ingame visual solutiong
            Rect area_position = Priterix.Utilities.Architect.LocationToPosition(tile_container.pArea);
            area_position.width -= 2;
            area_position.height -= 2;
            area_position.x += 1;
            area_position.y += 1;
            // The object is parented to the room before it is positioned, but the position is
            // given in world space, so parenting does not change where it ends up.
            transform.SetParent(tile_container.transform);
            transform.position = area_position.center;
            box_collider_.size = area_position.size;
        }
    }
}
