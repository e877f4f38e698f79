/*
 * Scene component for a layout point that spreads its spawns over an arc. Its two serialized
 * angles are passed unchanged to ArcLayoutPointNode.CreatePoint, which builds a node whose random
 * positions fall inside that slice.
 */
using UnityEngine;
using Priterix.LevelGeneration.Copenhagen;
using Priterix.Utilities;

namespace Priterix.LevelGeneration.Merovingian {
    public class ArcLayoutPoint : LayoutPoint {
        [SerializeField]
        private float center_angle_radian_;

        /// <summary>
        /// This is the full width of the arc, not a half-width: the node spans from the center
        /// minus half of it to the center plus half.
        /// </summary>
        [SerializeField]
        private float angle_radian_;


        #region GetStartEndAngles

        private void GetStartEndAngles(out float start_direction_angle_radian, out float end_direction_angle_radian) {
            start_direction_angle_radian = center_angle_radian_ + angle_radian_ / 2;
            end_direction_angle_radian = center_angle_radian_ - angle_radian_ / 2;
        }

        #endregion


        #region override

        /// <summary>
        /// Can return null when the point's position lies in no room, because CreatePoint logs an
        /// error and bails out in that case.
        /// </summary>
        public override LayoutPointNode CreateNode(LayoutPathNode parent_node) {
            return ArcLayoutPointNode.CreatePoint(parent_node, this, center_angle_radian_, angle_radian_);
        }

        #endregion
    }
}
