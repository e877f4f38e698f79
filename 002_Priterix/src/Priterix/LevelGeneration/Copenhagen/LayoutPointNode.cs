/*
 * Runtime record of a spawn point in the layout tree. It holds the point's tag, world position,
 * and the id of the tile container found at that position. Marking it used also tells its parent
 * path node that it was selected.
 */
using System.Diagnostics;
using Valrarel;
using Valrarel.Utilities;
using UnityEngine;

namespace Priterix.LevelGeneration.Copenhagen
{
	public class LayoutPointNode
	{
		public string pName { get; private set; }
		public LayoutPathNode pParent { get; private set; }

		public TagPointAsset pTag { get; private set; }
		public Vector2 pPosition { get; private set; }

		public int pTileContainerID { get; private set; }

		public bool pIsUsed { get; private set; }

		public LayoutPointNode(string name, LayoutPathNode parent, TagPointAsset tag, int tile_container_id, Vector2 position)
		{
			pName = name;
			pIsUsed = false;

			pParent = parent;

			pTag = tag;
			pTileContainerID = tile_container_id;
			pPosition = position;
		}

		public virtual void Used()
		{
			pIsUsed = true;
			pParent.Selected();
		}

		public static LayoutPointNode CreatePoint(LayoutPathNode parent, LayoutPoint point_component)
		{
			Vector3 position = point_component.transform.position;
			RoomComponent container = Matrix.sSinglton.FindTileContainerByPosition(position);
			// A point outside every container is logged and yields null instead of a node.
			if (container == null)
			{
				UnityEngine.Debug.LogError(LogUtility.GetGameObjectFullName(point_component.gameObject) + " is out of chunk!", point_component);
				return null;
			}

			return new LayoutPointNode(point_component.name, parent, point_component.pSpawningTag, container.pTileContainerID, position);
		}

		public Vector2 GetRandomPosition(float radius)
		{
			// Uses the fixed range 0 to 1 for the distance from the center.
			return GetRandomPosition(radius, new RangeValue(0f, 1f));
		}
		public virtual Vector2 GetRandomPosition(float radius, RangeValue dist_from_center)
		{
			return pPosition + RandomUtility.GetRandomPositionInCircle(radius, dist_from_center);
		}
	}
}
