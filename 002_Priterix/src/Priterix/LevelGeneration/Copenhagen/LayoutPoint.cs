/*
 * Scene component that marks a spawn point with a tag asset. The generator turns each enabled,
 * available one into a point node under the nearest enclosing path node. It also draws editor
 * gizmos whose colour and size come from the tag.
 */
using Valrarel.Utilities;
using UnityEngine;
using Priterix.Utilities;

namespace Priterix.LevelGeneration.Copenhagen
{
	public class LayoutPoint : MonoBehaviour
	{
		private const string kGizmoIconName = "Predesigned spawn point.png";

		[SerializeField]
		private TagPointAsset spawning_tag_;
		private Vector2? tile_location_in_map_;

		private Transform transform_;

		public LayoutPoint()
		{

		}

		public TagPointAsset pSpawningTag
		{
			get
			{
				return spawning_tag_;
			}
		}
		public Vector2 pTileLocationInMap
		{
			get
			{
				// The location is resolved once and cached. A parent Tile's location wins,
				// otherwise the world position is converted; moving the object later does not
				// change the cached value.
				if (tile_location_in_map_ == null)
				{
					Tile tile = gameObject.GetComponentInParent<Tile>();
					if (tile == null)
					{
						tile_location_in_map_ = Architect.PositionToLocation(transform.position);
					}
					else
					{
						tile_location_in_map_ = tile.pLocation;
					}
				}

				return tile_location_in_map_.Value;
			}
		}
		private Transform pTransform
		{
			get
			{
				if (transform_ == null)
				{
					transform_ = transform;
				}
				return transform_;
			}
		}
		public Vector2 GetRandomPosition(float radius)
		{
			return (Vector2)pTransform.position + RandomUtility.GetRandomPositionInCircle(radius);
		}

		protected Color GetGizmoColor()
		{
			// Red marks a point that has no tag set.
			if (spawning_tag_ == null)
			{
				return Color.red;
			}

			return spawning_tag_.pGizmoColor;
		}
		protected float GetGizmoRadius()
		{
			if (spawning_tag_ == null)
			{
				return 0f;
			}

			return spawning_tag_.pGizmoRadius;
		}
		protected void DrawHandleGizmo()
		{
			Vector2 pos = transform.position;
			Color color = GetGizmoColor();
			Gizmos.color = color;
			Gizmos.DrawSphere(pos, 0.3f);
		}
		protected void DrawRangeGizmo()
		{
			Vector2 pos = transform.position;
			Color color = GetGizmoColor();
			Gizmos.color = color;
			float radius = GetGizmoRadius();
			// With no tag, or a zero radius, no range circle is drawn.
			if (radius > 0f)
			{
				Gizmos.DrawWireSphere(pos, radius);
			}
		}

		/// <summary>
		/// Subclasses override this to leave the point out of the tree at build time.
		/// </summary>
		public virtual bool GetIsAvailable()
		{
			return true;
		}
		/// <summary>
		/// This may return null when the point lies outside any tile container; the generator then
		/// skips it.
		/// </summary>
		public virtual LayoutPointNode CreateNode(LayoutPathNode parent_node)
		{
			return LayoutPointNode.CreatePoint(parent_node, this);
		}

		protected virtual void OnDrawGizmos()
		{
			DrawHandleGizmo();
			DrawRangeGizmo();
		}
	}
}
