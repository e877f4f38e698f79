// Stand-in for the A* Pathfinding Project's path requests (Pathfinding: AstarPath, Seeker, Path, OnPathDelegate, SimpleSmoothModifier): an A* search over the scanned graphs, answered on a later frame.
using System;
using System.Collections.Generic;
using Pathfinding;
using UnityEngine;

namespace Pathfinding
{
	public delegate void OnPathDelegate(Path p);

	public class Path
	{
		public Vector3 startPoint;
		public Vector3 endPoint;
		public List<GraphNode> path = new List<GraphNode>();
		public List<Vector3> vectorPath = new List<Vector3>();
		public OnPathDelegate callback;

		internal Seeker seeker;
		internal bool canceled;
		internal bool done;

		public bool error { get; private set; }

		public string errorLog { get; private set; }

		internal void Fail(string message)
		{
			error = true;
			errorLog = string.IsNullOrEmpty(errorLog) ? message : errorLog + "\n" + message;
		}

		// A* from the walkable node nearest the start to the one nearest the end; each step costs its length plus the entered node's penalty.
		internal void Calculate(NavGraph[] graphs)
		{
			GraphNode start = FindNearestWalkable(graphs, startPoint);
			GraphNode end = FindNearestWalkable(graphs, endPoint);
			if (start == null || end == null)
			{
				Fail("Couldn't find a close node to the " + (start == null ? "start" : "end") + " point");
				return;
			}
			if (start.Graph != end.Graph)
			{
				Fail("Searched all reachable nodes, but could not find target. The start and end nodes are on unconnected graphs");
				return;
			}
			Vector3 goal = (Vector3)end.position;
			Dictionary<GraphNode, long> cost = new Dictionary<GraphNode, long>();
			Dictionary<GraphNode, GraphNode> parent = new Dictionary<GraphNode, GraphNode>();
			HashSet<GraphNode> closed = new HashSet<GraphNode>();
			PriorityQueue<GraphNode, long> open = new PriorityQueue<GraphNode, long>();
			List<KeyValuePair<GraphNode, uint>> neighbours = new List<KeyValuePair<GraphNode, uint>>();
			cost[start] = 0;
			open.Enqueue(start, Heuristic(start, goal));
			while (open.Count > 0)
			{
				GraphNode current = open.Dequeue();
				if (!closed.Add(current))
				{
					continue;
				}
				if (current == end)
				{
					for (GraphNode node = end; node != null; node = parent.TryGetValue(node, out GraphNode previous) ? previous : null)
					{
						path.Add(node);
					}
					path.Reverse();
					for (int i = 0; i < path.Count; ++i)
					{
						vectorPath.Add((Vector3)path[i].position);
					}
					return;
				}
				neighbours.Clear();
				current.Graph.GetNeighbours(current, neighbours);
				for (int i = 0; i < neighbours.Count; ++i)
				{
					GraphNode next = neighbours[i].Key;
					if (closed.Contains(next))
					{
						continue;
					}
					long next_cost = cost[current] + neighbours[i].Value + next.Penalty;
					long known;
					if (!cost.TryGetValue(next, out known) || next_cost < known)
					{
						cost[next] = next_cost;
						parent[next] = current;
						open.Enqueue(next, next_cost + Heuristic(next, goal));
					}
				}
			}
			Fail("Path Failed : Computation exhausted the open list. No path to the target node");
		}

		static long Heuristic(GraphNode node, Vector3 goal)
		{
			return (long)(((Vector3)node.position - goal).magnitude * Int3.FloatPrecision);
		}

		static GraphNode FindNearestWalkable(NavGraph[] graphs, Vector3 point)
		{
			GraphNode best = null;
			float best_distance = float.PositiveInfinity;
			for (int i = 0; graphs != null && i < graphs.Length; ++i)
			{
				if (graphs[i] == null)
				{
					continue;
				}
				float distance;
				GraphNode node = graphs[i].GetNearestWalkable(point, out distance);
				if (node != null && distance < best_distance)
				{
					best = node;
					best_distance = distance;
				}
			}
			return best;
		}
	}

	public class Seeker : MonoBehaviour
	{
		Path current_;

		// A request still waiting is canceled: its callback is not called.
		public Path StartPath(Vector3 start, Vector3 end, OnPathDelegate callback = null)
		{
			if (current_ != null && !current_.done && !current_.canceled)
			{
				current_.canceled = true;
				current_.Fail("Canceled by a newer path request");
			}
			Path p = new Path { startPoint = start, endPoint = end, callback = callback, seeker = this };
			current_ = p;
			if (AstarPath.active == null)
			{
				Debug.LogError("There is no AstarPath object in the scene or it has not been initialized yet");
				p.Fail("No AstarPath object in the scene");
				return p;
			}
			AstarPath.active.QueuePath(p);
			return p;
		}
	}

	public enum SmoothType
	{
		Simple,
	}

	public class SimpleSmoothModifier : MonoBehaviour
	{
		public SmoothType smoothType = SmoothType.Simple;
		public int subdivisions = 2;
		public int iterations = 2;
		public float strength = 0.5f;
		public bool uniformLength = true;
		public float maxSegmentLength = 2f;

		// Subdivides the polyline, then pulls each inner point toward the middle of its neighbours; the ends stay. The given list receives the result and is returned.
		public List<Vector3> SmoothSimple(List<Vector3> path)
		{
			if (path == null || path.Count < 2)
			{
				return path;
			}
			List<Vector3> points = new List<Vector3>();
			float segment_length = Math.Max(maxSegmentLength, 0.005f);
			int pieces_fixed = 1 << Math.Clamp(subdivisions, 0, 10);
			for (int i = 0; i < path.Count - 1; ++i)
			{
				Vector3 a = path[i];
				Vector3 b = path[i + 1];
				int pieces = uniformLength ? Math.Max(1, (int)Math.Ceiling((b - a).magnitude / segment_length)) : pieces_fixed;
				for (int k = 0; k < pieces; ++k)
				{
					points.Add(a + (b - a) * ((float)k / pieces));
				}
			}
			points.Add(path[path.Count - 1]);

			Vector3[] previous = new Vector3[points.Count];
			for (int iteration = 0; iteration < iterations; ++iteration)
			{
				points.CopyTo(previous);
				for (int i = 1; i < points.Count - 1; ++i)
				{
					Vector3 middle = (previous[i - 1] + previous[i + 1]) * 0.5f;
					points[i] = previous[i] + (middle - previous[i]) * strength;
				}
			}
			path.Clear();
			path.AddRange(points);
			return path;
		}
	}
}

public class AstarPath : MonoBehaviour
{
	public static AstarPath active;

	public AstarData astarData = new AstarData();

	readonly List<Path> queue_ = new List<Path>();

	public NavGraph[] graphs
	{
		get { return astarData.graphs; }
		set { astarData.graphs = value; }
	}

	void Awake()
	{
		active = this;
	}

	void OnDestroy()
	{
		if (active == this)
		{
			active = null;
		}
	}

	public void Scan()
	{
		NavGraph[] all = graphs;
		for (int i = 0; i < all.Length; ++i)
		{
			if (all[i] != null)
			{
				all[i].active = this;
				all[i].graphIndex = (uint)i;
				all[i].Scan();
			}
		}
	}

	internal void QueuePath(Path p)
	{
		queue_.Add(p);
	}

	// Paths asked for before this frame are searched now and handed to their callbacks; requests made by a callback wait for the next frame.
	void Update()
	{
		if (queue_.Count == 0)
		{
			return;
		}
		Path[] pending = queue_.ToArray();
		queue_.Clear();
		for (int i = 0; i < pending.Length; ++i)
		{
			Path p = pending[i];
			if (p.canceled)
			{
				continue;
			}
			p.Calculate(graphs);
			p.done = true;
			if (p.callback != null && p.seeker != null)
			{
				// Modifiers on the seeker, SimpleSmoothModifier included, are not run before this
				// callback, so vectorPath holds raw node positions with no snapped start or end
				// point. The real Seeker passes each path through its modifiers first.
				p.callback(p);
			}
		}
	}
}
