/*
 * Per-room data holding the sprite the minimap draws as an icon over a room, with the FirstGet
 * expiration kind. Instances are ScriptableObjects, so CreateData makes one with CreateInstance
 * and fills the sprite through the private InitializeData, not through a constructor.
 */
using UnityEngine;

namespace Priterix.LevelGeneration.Link
{
    public class LinkMatrixPassTileContainerData : TileContainerDataBase
    {
        [SerializeField]
        private Sprite gizmo_sprite_;
        public override TileContainerDataExpirationTimeEnum pExpirationTime
        {
            get { return TileContainerDataExpirationTimeEnum.FirstGet; }
        }
        public Sprite pGizmoSprite
        {
            get {
                return gizmo_sprite_;
            }
        }
        private void InitializeData(Sprite gizmo_sprite)
        {
            gizmo_sprite_ = gizmo_sprite;
        }

        public static LinkMatrixPassTileContainerData CreateData(Sprite gizmo_sprite)
        {
            LinkMatrixPassTileContainerData result = ScriptableObject.CreateInstance<LinkMatrixPassTileContainerData>();
            result.InitializeData(gizmo_sprite);
            return result;
        }
    }
}
