/*
 * Layout node for an arc-shaped point. CreatePoint finds which room holds the component's world
 * position and stores that room's ID together with the arc's center angle and width.
 * GetRandomPosition later samples positions only within that angular slice around the node's
 * position. The angles are fixed at construction and read back through the two properties.
 */
using Valrarel;
using UnityEngine;
using Priterix.LevelGeneration.Copenhagen;
using Priterix.Utilities;

namespace Priterix.LevelGeneration.Merovingian {
    public class ArcLayoutPointNode : LayoutPointNode {
        public ArcLayoutPointNode(string name, LayoutPathNode parent, TagPointAsset tag, int tile_container_id, Vector2 position, float center_angle_radian, float angle_range_radian) :
            base(name, parent, tag, tile_container_id, position) {

            pCenterAngleRadian = center_angle_radian;
            pAngleRangeRadian = angle_range_radian;
        }

        public float pCenterAngleRadian { get; private set; }

        public float pAngleRangeRadian { get; private set; }


        #region CreatePoint

        public static ArcLayoutPointNode CreatePoint(LayoutPathNode parent, LayoutPoint point_component, float center_angle_radian, float angle_range_radian) {
            // Only x and y survive, because the node stores its position as a Vector2.
            Vector3 point_position = point_component.transform.position;
            RoomComponent tile_container_component = Matrix.sSinglton.FindTileContainerByPosition(point_position);
            // A point outside every room gives null, with an error naming the object, so callers
            // must handle a missing node.
            if (tile_container_component == null) {
                Debug.LogError(Valrarel.Utilities.LogUtility.GetGameObjectFullName(point_component.gameObject) + " is out of chunk!", point_component);
                return null;
            }
            return new ArcLayoutPointNode(point_component.name, parent,
                point_component.pSpawningTag, tile_container_component.pTileContainerID, point_position,
                center_angle_radian, angle_range_radian);
        }

        #endregion


        #region override

        public override Vector2 GetRandomPosition(float radius, RangeValue dist_from_center) {
            // The slice is centered on pCenterAngleRadian. For example, a center of π/2 with a
            // range of π/2 spans π/4 to 3π/4.
            return pPosition + Valrarel.Utilities.RandomUtility.GetRandomPositionInCircleSlice(radius, dist_from_center, pCenterAngleRadian - pAngleRangeRadian / 2, pCenterAngleRadian + pAngleRangeRadian / 2);
        }

        #endregion
    }
}
