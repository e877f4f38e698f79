// Stand-in for the A* Pathfinding Project's grid graphs (Pathfinding: AstarPath, AstarData, NavGraph, GridGraph, GridNode, GraphNode, NNInfo, Int3, GraphCollision): walkability scanned from 2D colliders.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Pathfinding
{
	public struct Int3
	{
		public const int Precision = 1000;
		public const float FloatPrecision = 1000f;
		public const float PrecisionFactor = 0.001f;

		public int x;
		public int y;
		public int z;

		public Int3(int x, int y, int z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static explicit operator Int3(Vector3 v)
		{
			return new Int3((int)Math.Round(v.x * FloatPrecision), (int)Math.Round(v.y * FloatPrecision), (int)Math.Round(v.z * FloatPrecision));
		}

		public static explicit operator Vector3(Int3 v)
		{
			return new Vector3(v.x * PrecisionFactor, v.y * PrecisionFactor, v.z * PrecisionFactor);
		}

		public override string ToString()
		{
			return "(" + x + ", " + y + ", " + z + ")";
		}
	}

	public abstract class GraphNode
	{
		public Int3 position;

		public bool Walkable { get; set; }

		public uint Penalty { get; set; }

		public NavGraph Graph { get; internal set; }
	}

	public class GridNode : GraphNode
	{
		int connections_;

		public int NodeInGridIndex { get; internal set; }

		public int XCoordinateInGrid { get; internal set; }

		public int ZCoordinateInGrid { get; internal set; }

		public bool GetConnectionInternal(int dir)
		{
			return (connections_ >> dir & 1) != 0;
		}

		public void SetConnectionInternal(int dir, bool value)
		{
			connections_ = value ? (connections_ | 1 << dir) : (connections_ & ~(1 << dir));
		}

		public void ResetConnectionsInternal()
		{
			connections_ = 0;
		}
	}

	public struct NNInfo
	{
		public GraphNode node;
		public Vector3 position;

		public NNInfo(GraphNode node, Vector3 position)
		{
			this.node = node;
			this.position = position;
		}

		public Vector3 clampedPosition
		{
			get { return position; }
		}

		public static explicit operator Vector3(NNInfo ob)
		{
			return ob.position;
		}

		public static explicit operator GraphNode(NNInfo ob)
		{
			return ob.node;
		}
	}

	public enum ColliderType
	{
		Sphere,
		Capsule,
		Ray,
	}

	[Serializable]
	public class GraphCollision
	{
		public ColliderType type = ColliderType.Capsule;
		// In node widths: 1 is one node across.
		public float diameter = 1f;
		public bool collisionCheck = true;
		public bool use2D;
		public LayerMask mask;

		// True when nothing in the mask overlaps the node at this position.
		internal bool Check(Vector3 position, float nodeSize)
		{
			if (!collisionCheck)
			{
				return true;
			}
			// A ray check tests the node's centre point alone.
			float radius = type == ColliderType.Ray ? 0f : diameter * nodeSize * 0.5f;
			// use2D is not read: collisions are always tested with 2D physics on the node's x and
			// y. The real GraphCollision uses 3D physics checks unless use2D is set.
			return Physics2D.OverlapCircleAll(new Vector2(position.x, position.y), radius, mask).Length == 0;
		}
	}

	public abstract class NavGraph
	{
		public AstarPath active;
		public uint graphIndex;

		public NNInfo GetNearest(Vector3 position)
		{
			return GetNearestInternal(position);
		}

		public void Scan()
		{
			ScanInternal();
		}

		protected abstract NNInfo GetNearestInternal(Vector3 position);

		protected abstract void ScanInternal();

		internal abstract GraphNode GetNearestWalkable(Vector3 position, out float distance);

		internal abstract void GetNeighbours(GraphNode node, List<KeyValuePair<GraphNode, uint>> neighbours);
	}

	public enum NumNeighbours
	{
		Four,
		Eight,
	}

	public class GridGraph : NavGraph
	{
		public int width;
		public int depth;
		public float nodeSize = 1f;
		public Vector3 center;
		public Vector3 rotation;
		public GraphCollision collision = new GraphCollision();
		/// <summary>
		/// maxClimbAxis is not read here, so links depend on walkability alone. The real GridGraph
		/// also rejects a link whose height difference along this axis exceeds maxClimb.
		/// </summary>
		public int maxClimbAxis = 1;
		public uint initialPenalty;
		public NumNeighbours neighbours = NumNeighbours.Eight;
		public bool cutCorners = true;
		public GridNode[] nodes;

		public readonly int[] neighbourOffsets = new int[8];
		public readonly uint[] neighbourCosts = new uint[8];
		public readonly int[] neighbourXOffsets = { 0, 1, 0, -1, 1, 1, -1, -1 };
		public readonly int[] neighbourZOffsets = { -1, 0, 1, 0, -1, 1, 1, -1 };

		// Rows of the rotation matrix from grid space (x across, z along, y up) to world space.
		double[] axes_ = new double[9];

		public void UpdateSizeFromWidthDepth()
		{
			SetUpOffsetsAndCosts();
			UpdateTransform();
		}

		public void SetUpOffsetsAndCosts()
		{
			uint straight = (uint)Math.Round(nodeSize * Int3.Precision);
			uint diagonal = (uint)Math.Round(nodeSize * Math.Sqrt(2.0) * Int3.Precision);
			for (int i = 0; i < 8; ++i)
			{
				neighbourOffsets[i] = neighbourZOffsets[i] * width + neighbourXOffsets[i];
				neighbourCosts[i] = i < 4 ? straight : diagonal;
			}
		}

		// Unity's Euler order: z first, then x, then y.
		void UpdateTransform()
		{
			double rx = rotation.x * Math.PI / 180.0, ry = rotation.y * Math.PI / 180.0, rz = rotation.z * Math.PI / 180.0;
			double cx = Math.Cos(rx), sx = Math.Sin(rx), cy = Math.Cos(ry), sy = Math.Sin(ry), cz = Math.Cos(rz), sz = Math.Sin(rz);
			axes_[0] = cy * cz + sy * sx * sz;
			axes_[1] = -cy * sz + sy * sx * cz;
			axes_[2] = sy * cx;
			axes_[3] = cx * sz;
			axes_[4] = cx * cz;
			axes_[5] = -sx;
			axes_[6] = -sy * cz + cy * sx * sz;
			axes_[7] = sy * sz + cy * sx * cz;
			axes_[8] = cy * cx;
		}

		internal Vector3 GraphPointToWorld(float x, float z)
		{
			double lx = (x - width * 0.5) * nodeSize;
			double lz = (z - depth * 0.5) * nodeSize;
			return new Vector3(
				(float)(center.x + axes_[0] * lx + axes_[2] * lz),
				(float)(center.y + axes_[3] * lx + axes_[5] * lz),
				(float)(center.z + axes_[6] * lx + axes_[8] * lz));
		}

		void WorldToGraphPoint(Vector3 position, out double x, out double z)
		{
			double dx = position.x - center.x, dy = position.y - center.y, dz = position.z - center.z;
			double lx = axes_[0] * dx + axes_[3] * dy + axes_[6] * dz;
			double lz = axes_[2] * dx + axes_[5] * dy + axes_[8] * dz;
			x = lx / nodeSize + width * 0.5;
			z = lz / nodeSize + depth * 0.5;
		}

		protected override void ScanInternal()
		{
			UpdateSizeFromWidthDepth();
			if (width <= 0 || depth <= 0)
			{
				nodes = new GridNode[0];
				return;
			}
			nodes = new GridNode[width * depth];
			for (int z = 0; z < depth; ++z)
			{
				for (int x = 0; x < width; ++x)
				{
					GridNode node = new GridNode();
					// Nodes lie flat on the graph's plane because no height raycast is made. The
					// real GridGraph moves each node to the ground it hits when its collision
					// settings ask for a height check.
					Vector3 world = GraphPointToWorld(x + 0.5f, z + 0.5f);
					node.Graph = this;
					node.NodeInGridIndex = z * width + x;
					node.XCoordinateInGrid = x;
					node.ZCoordinateInGrid = z;
					node.position = (Int3)world;
					node.Penalty = initialPenalty;
					node.Walkable = collision.Check(world, nodeSize);
					nodes[node.NodeInGridIndex] = node;
				}
			}
			for (int i = 0; i < nodes.Length; ++i)
			{
				CalculateConnections(nodes[i]);
			}
		}

		// Links the node to each walkable neighbour; a diagonal needs one (cutCorners) or both of the straight neighbours beside it.
		public static void CalculateConnections(GridNode node)
		{
			GridGraph graph = node.Graph as GridGraph;
			node.ResetConnectionsInternal();
			if (graph == null || !node.Walkable)
			{
				return;
			}
			int x = node.XCoordinateInGrid;
			int z = node.ZCoordinateInGrid;
			for (int dir = 0; dir < 4; ++dir)
			{
				GridNode other = graph.GetNode(x + graph.neighbourXOffsets[dir], z + graph.neighbourZOffsets[dir]);
				node.SetConnectionInternal(dir, other != null && other.Walkable);
			}
			if (graph.neighbours == NumNeighbours.Eight)
			{
				for (int dir = 4; dir < 8; ++dir)
				{
					bool side1 = node.GetConnectionInternal(dir - 4);
					bool side2 = node.GetConnectionInternal((dir - 3) % 4);
					bool sides = graph.cutCorners ? (side1 || side2) : (side1 && side2);
					GridNode other = graph.GetNode(x + graph.neighbourXOffsets[dir], z + graph.neighbourZOffsets[dir]);
					node.SetConnectionInternal(dir, sides && other != null && other.Walkable);
				}
			}
		}

		GridNode GetNode(int x, int z)
		{
			if (nodes == null || x < 0 || z < 0 || x >= width || z >= depth)
			{
				return null;
			}
			return nodes[z * width + x];
		}

		protected override NNInfo GetNearestInternal(Vector3 position)
		{
			if (nodes == null || nodes.Length == 0)
			{
				return new NNInfo(null, position);
			}
			double gx, gz;
			WorldToGraphPoint(position, out gx, out gz);
			int x = Math.Clamp((int)Math.Floor(gx), 0, width - 1);
			int z = Math.Clamp((int)Math.Floor(gz), 0, depth - 1);
			// The closest point inside that node's square.
			float cx = (float)Math.Clamp(gx, x, x + 1);
			float cz = (float)Math.Clamp(gz, z, z + 1);
			return new NNInfo(nodes[z * width + x], GraphPointToWorld(cx, cz));
		}

		internal override GraphNode GetNearestWalkable(Vector3 position, out float distance)
		{
			GraphNode best = null;
			distance = float.PositiveInfinity;
			if (nodes == null)
			{
				return null;
			}
			NNInfo nearest = GetNearestInternal(position);
			if (nearest.node != null && nearest.node.Walkable)
			{
				distance = ((Vector3)nearest.node.position - position).magnitude;
				return nearest.node;
			}
			for (int i = 0; i < nodes.Length; ++i)
			{
				if (nodes[i].Walkable)
				{
					float d = ((Vector3)nodes[i].position - position).magnitude;
					if (d < distance)
					{
						distance = d;
						best = nodes[i];
					}
				}
			}
			return best;
		}

		internal override void GetNeighbours(GraphNode node, List<KeyValuePair<GraphNode, uint>> result)
		{
			GridNode grid_node = (GridNode)node;
			for (int dir = 0; dir < 8; ++dir)
			{
				if (grid_node.GetConnectionInternal(dir))
				{
					GridNode other = nodes[grid_node.NodeInGridIndex + neighbourOffsets[dir]];
					result.Add(new KeyValuePair<GraphNode, uint>(other, neighbourCosts[dir]));
				}
			}
		}
	}

	public class AstarData
	{
		public NavGraph[] graphs = new NavGraph[0];

		public NavGraph AddGraph(Type type)
		{
			NavGraph graph = (NavGraph)Activator.CreateInstance(type);
			graph.graphIndex = (uint)graphs.Length;
			NavGraph[] grown = new NavGraph[graphs.Length + 1];
			Array.Copy(graphs, grown, graphs.Length);
			grown[graphs.Length] = graph;
			graphs = grown;
			return graph;
		}
	}
}
