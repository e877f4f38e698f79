/*
 * Builds the layout path tree from the scene hierarchy under the Matrix singleton's transform,
 * walking it breadth first. Each queued transform carries the index, in the nodes list, of the
 * path node its contents belong to. An enabled LayoutPath creates a child node, which becomes the
 * parent for that transform's own point and for its descendants. An enabled, available LayoutPoint
 * adds a point node under the current parent.
 */
using System;
using System.Collections.Generic;
using Valrarel;
using UnityEngine;

namespace Priterix.LevelGeneration.Copenhagen
{
	public class CopenhagenMatrixPassDataGenerator : MatrixPassDataGeneratorBase
	{
		public CopenhagenMatrixPassDataGenerator()
		{

		}

		public override List<Type> GetRequiredTypes()
		{
			return null;
		}

		public override MatrixPassDataBase GenerateData(TileContainersProxyCollection tile_containers_proxy_collection, MatrixPassDataCollection data_collection)
		{
			LayoutPathNode root = CreateRootNode();
			CopenhagenMatrixPassData pass_data = new CopenhagenMatrixPassData(root);

			return pass_data;
		}

		private static LayoutPathNode CreateRootNode()
		{
			List<LayoutPathNode> nodes = new List<LayoutPathNode>();
			List<Pair<Transform, int>> transforms = new List<Pair<Transform, int>>();

			LayoutPathNode root_node = new LayoutPathNode("ROOT", null);
			nodes.Add(root_node);
			transforms.Add(new Pair<Transform, int>(Matrix.sSinglton.transform, 0));

			// The transforms list works as a FIFO queue: items are taken from the front and
			// children are appended at the back. Example: Matrix > A (LayoutPath) > B
			// (LayoutPoint). A makes node 1, B is queued with id 1, so B's point lands under node
			// 1.
			while (transforms.Count > 0)
			{
				Pair<Transform, int> parent_transform_pair = transforms[0];
				Transform parent = parent_transform_pair.pPair1;
				int parent_node_id = parent_transform_pair.pPair2;

				TraverseTransform(nodes, parent, ref parent_node_id);

				// This must run after TraverseTransform, which may have replaced parent_node_id
				// with the index of a node it just created.
				AddChildren(transforms, parent, parent_node_id);

				transforms.RemoveAt(0);
			}

			return root_node;
		}
		private static void AddChildren(List<Pair<Transform, int>> transforms, Transform current_transform, int parent_node_id)
		{
			int child_count = current_transform.childCount;
			for (int i = 0; i < child_count; i++)
			{
				Transform child_transform = current_transform.GetChild(i);
				// Inactive objects are never queued, so their whole subtree is skipped.
				if (child_transform.gameObject.activeInHierarchy)
				{
					transforms.Add(new Pair<Transform, int>(child_transform, parent_node_id));
				}
			}
		}
		private static void TraverseTransform(List<LayoutPathNode> nodes, Transform transform, ref int parent_node_id)
		{
			LayoutPath path_component = transform.GetComponent<LayoutPath>();
			if (path_component != null && path_component.enabled)
			{
				CreateNode(transform.name, nodes, ref parent_node_id);
			}

			LayoutPoint point_component = transform.GetComponent<LayoutPoint>();
			if (point_component != null && point_component.enabled && point_component.GetIsAvailable())
			{
				CreatePoint(nodes[parent_node_id], point_component);
			}
		}
		private static void CreateNode(string name, List<LayoutPathNode> nodes, ref int parent_node_id)
		{
			LayoutPathNode parent_node = nodes[parent_node_id];
			LayoutPathNode new_node = new LayoutPathNode(name, parent_node);
			parent_node.pChildren.Add(new_node);
			nodes.Add(new_node);
			// The new node's index is handed back as the caller's parent id.
			parent_node_id = nodes.Count - 1;
		}
		private static void CreatePoint(LayoutPathNode parent_node, LayoutPoint point_component)
		{
			LayoutPointNode new_point = point_component.CreateNode(parent_node);
			// A null node, meaning the point lies outside any tile container, is skipped.
			if (new_point != null)
			{
				parent_node.pPoints.Add(new_point);
			}
		}
	}
}
