// Stand-in for the Unity engine's 2D colliders: circle, box, polygon and edge shapes placed in the world through their transform.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider2D : Behaviour
	{
		private Vector2 offset_;

		public bool isTrigger { get; set; }

		public Vector2 offset
		{
			get { return offset_; }
			set { offset_ = value; }
		}

		public Bounds bounds
		{
			get
			{
				Shape2D shape = GetWorldShape();
				float z = transform.position.z;
				if (shape.IsEmpty)
				{
					return new Bounds(new Vector3(transform.position.x, transform.position.y, z), Vector3.zero);
				}
				shape.GetBounds(out Vector2 min, out Vector2 max);
				return new Bounds(new Vector3((min.x + max.x) * 0.5f, (min.y + max.y) * 0.5f, z), new Vector3(max.x - min.x, max.y - min.y, 0f));
			}
		}

		// The Rigidbody2D the collider moves with: on its own GameObject or on a parent.
		internal Rigidbody2D Body
		{
			get { return GetComponentInParent<Rigidbody2D>(); }
		}

		// A collider takes part in physics while it is enabled on an active GameObject.
		internal bool IsLive
		{
			get { return this != null && isActiveAndEnabled; }
		}

		internal virtual Shape2D GetWorldShape()
		{
			return new Shape2D();
		}

		internal Vector2 LocalToWorld(Vector2 local)
		{
			Vector3 world = transform.TransformPoint(new Vector3(offset_.x + local.x, offset_.y + local.y, 0f));
			return new Vector2(world.x, world.y);
		}

		internal Shape2D PolygonShape(Vector2[] local, bool closed)
		{
			Shape2D shape = new Shape2D();
			if (local == null || local.Length == 0)
			{
				return shape;
			}
			Vector2[] world = new Vector2[local.Length];
			for (int i = 0; i < local.Length; i++)
			{
				world[i] = LocalToWorld(local[i]);
			}
			if (closed)
			{
				shape.Loops.Add(world);
			}
			else
			{
				shape.Chains.Add(world);
			}
			return shape;
		}
	}

	public class CircleCollider2D : Collider2D
	{
		private float radius_ = 0.5f;

		public float radius
		{
			get { return radius_; }
			set { radius_ = value; }
		}

		internal override Shape2D GetWorldShape()
		{
			Vector3 scale = transform.lossyScale;
			Shape2D shape = new Shape2D();
			shape.IsCircle = true;
			shape.Center = LocalToWorld(Vector2.zero);
			shape.Radius = radius_ * Math.Max(Math.Abs(scale.x), Math.Abs(scale.y));
			return shape;
		}
	}

	public class BoxCollider2D : Collider2D
	{
		private Vector2 size_ = new Vector2(1f, 1f);

		public Vector2 size
		{
			get { return size_; }
			set { size_ = value; }
		}

		internal override Shape2D GetWorldShape()
		{
			float hx = size_.x * 0.5f;
			float hy = size_.y * 0.5f;
			return PolygonShape(new Vector2[] { new Vector2(-hx, -hy), new Vector2(hx, -hy), new Vector2(hx, hy), new Vector2(-hx, hy) }, true);
		}
	}

	public class PolygonCollider2D : Collider2D
	{
		private Vector2[] points_ = new Vector2[] { new Vector2(-0.5f, -0.5f), new Vector2(0.5f, -0.5f), new Vector2(0.5f, 0.5f), new Vector2(-0.5f, 0.5f) };

		public Vector2[] points
		{
			get { return (Vector2[])points_.Clone(); }
			set { points_ = value == null ? new Vector2[0] : (Vector2[])value.Clone(); }
		}

		internal override Shape2D GetWorldShape()
		{
			return PolygonShape(points_, true);
		}
	}

	public class EdgeCollider2D : Collider2D
	{
		private Vector2[] points_ = new Vector2[] { new Vector2(-0.5f, 0f), new Vector2(0.5f, 0f) };

		public Vector2[] points
		{
			get { return (Vector2[])points_.Clone(); }
			set { points_ = value == null ? new Vector2[0] : (Vector2[])value.Clone(); }
		}

		internal override Shape2D GetWorldShape()
		{
			return PolygonShape(points_, false);
		}
	}

	// A collider's shape in world space: a circle, or filled closed loops (box, polygon), or open chains (edge).
	internal sealed class Shape2D
	{
		public bool IsCircle;
		public Vector2 Center;
		public float Radius;
		public readonly List<Vector2[]> Loops = new List<Vector2[]>();
		public readonly List<Vector2[]> Chains = new List<Vector2[]>();

		public bool IsEmpty
		{
			get { return !IsCircle && Loops.Count == 0 && Chains.Count == 0; }
		}

		public void GetBounds(out Vector2 min, out Vector2 max)
		{
			if (IsCircle)
			{
				min = new Vector2(Center.x - Radius, Center.y - Radius);
				max = new Vector2(Center.x + Radius, Center.y + Radius);
				return;
			}
			float x0 = float.MaxValue, y0 = float.MaxValue, x1 = float.MinValue, y1 = float.MinValue;
			foreach (Vector2[] path in Paths())
			{
				foreach (Vector2 p in path)
				{
					x0 = Math.Min(x0, p.x);
					y0 = Math.Min(y0, p.y);
					x1 = Math.Max(x1, p.x);
					y1 = Math.Max(y1, p.y);
				}
			}
			min = new Vector2(x0, y0);
			max = new Vector2(x1, y1);
		}

		public bool BoundsOverlap(Shape2D other, float margin)
		{
			GetBounds(out Vector2 a0, out Vector2 a1);
			other.GetBounds(out Vector2 b0, out Vector2 b1);
			return a0.x <= b1.x + margin && b0.x <= a1.x + margin && a0.y <= b1.y + margin && b0.y <= a1.y + margin;
		}

		private IEnumerable<Vector2[]> Paths()
		{
			foreach (Vector2[] loop in Loops)
			{
				yield return loop;
			}
			foreach (Vector2[] chain in Chains)
			{
				yield return chain;
			}
		}

		// Every boundary segment: loops are closed, chains are open.
		public void ForEachSegment(Action<Vector2, Vector2> action)
		{
			foreach (Vector2[] loop in Loops)
			{
				for (int i = 0; i < loop.Length; i++)
				{
					action(loop[i], loop[(i + 1) % loop.Length]);
				}
			}
			foreach (Vector2[] chain in Chains)
			{
				for (int i = 0; i + 1 < chain.Length; i++)
				{
					action(chain[i], chain[i + 1]);
				}
			}
		}

		// Inside a circle or a filled loop (even-odd rule, so concave polygons and holes work); edges have no inside.
		public bool ContainsPoint(Vector2 p)
		{
			if (IsCircle)
			{
				return Geometry2D.LengthSq(p.x - Center.x, p.y - Center.y) <= Radius * Radius;
			}
			bool inside = false;
			foreach (Vector2[] loop in Loops)
			{
				for (int i = 0, j = loop.Length - 1; i < loop.Length; j = i++)
				{
					Vector2 a = loop[i];
					Vector2 b = loop[j];
					if ((a.y > p.y) != (b.y > p.y) && p.x < (b.x - a.x) * (p.y - a.y) / (b.y - a.y) + a.x)
					{
						inside = !inside;
					}
				}
			}
			return inside;
		}

		// Distance from p to the shape's outline, and the nearest outline point.
		public float DistanceToOutline(Vector2 p, out Vector2 closest)
		{
			if (IsCircle)
			{
				float dx = p.x - Center.x;
				float dy = p.y - Center.y;
				float len = (float)Math.Sqrt(dx * dx + dy * dy);
				if (len < 1e-6f)
				{
					closest = new Vector2(Center.x + Radius, Center.y);
					return Radius;
				}
				closest = new Vector2(Center.x + dx / len * Radius, Center.y + dy / len * Radius);
				return Math.Abs(len - Radius);
			}
			float best = float.MaxValue;
			Vector2 best_point = p;
			ForEachSegment((a, b) =>
			{
				Vector2 q = Geometry2D.ClosestOnSegment(p, a, b);
				float d = Geometry2D.LengthSq(p.x - q.x, p.y - q.y);
				if (d < best)
				{
					best = d;
					best_point = q;
				}
			});
			closest = best_point;
			return best == float.MaxValue ? float.MaxValue : (float)Math.Sqrt(best);
		}

		public bool OverlapsCircle(Vector2 c, float r)
		{
			if (IsCircle)
			{
				float rr = Radius + r;
				return Geometry2D.LengthSq(c.x - Center.x, c.y - Center.y) <= rr * rr;
			}
			if (IsEmpty)
			{
				return false;
			}
			return ContainsPoint(c) || DistanceToOutline(c, out Vector2 unused) <= r;
		}

		public bool Overlaps(Shape2D other, float margin)
		{
			if (IsEmpty || other.IsEmpty || !BoundsOverlap(other, margin))
			{
				return false;
			}
			if (IsCircle)
			{
				return other.OverlapsCircle(Center, Radius + margin);
			}
			if (other.IsCircle)
			{
				return OverlapsCircle(other.Center, other.Radius + margin);
			}
			bool crossing = false;
			ForEachSegment((a, b) =>
			{
				if (!crossing)
				{
					other.ForEachSegment((c, d) =>
					{
						if (!crossing && Geometry2D.SegmentsIntersect(a, b, c, d))
						{
							crossing = true;
						}
					});
				}
			});
			if (crossing)
			{
				return true;
			}
			return (other.Loops.Count > 0 && other.ContainsPoint(FirstPoint())) || (Loops.Count > 0 && ContainsPoint(other.FirstPoint()));
		}

		private Vector2 FirstPoint()
		{
			return Loops.Count > 0 ? Loops[0][0] : Chains[0][0];
		}

		// Sweeps a circle of radius r (0 for a ray) from o along the unit direction d; the first contact within max_distance.
		public bool Cast(Vector2 o, Vector2 d, float r, float max_distance, out float distance, out Vector2 point)
		{
			distance = 0f;
			point = o;
			if (IsEmpty)
			{
				return false;
			}
			if (OverlapsCircle(o, r))
			{
				if (!ContainsPoint(o))
				{
					DistanceToOutline(o, out point);
				}
				return true;
			}
			if (Geometry2D.LengthSq(d.x, d.y) < 1e-12f)
			{
				return false;
			}
			float best = float.MaxValue;
			if (IsCircle)
			{
				if (Geometry2D.RayCircle(o, d, Center, Radius + r, out float t))
				{
					best = t;
				}
			}
			else
			{
				ForEachSegment((a, b) =>
				{
					if (Geometry2D.RayCapsule(o, d, a, b, r, out float t) && t < best)
					{
						best = t;
					}
				});
			}
			if (best == float.MaxValue || best > max_distance)
			{
				return false;
			}
			distance = best;
			Vector2 centroid = new Vector2(o.x + d.x * best, o.y + d.y * best);
			DistanceToOutline(centroid, out point);
			return true;
		}

		// How far a circle (c, r) must move to leave this shape; zero when it doesn't touch it.
		public Vector2 PushOutCircle(Vector2 c, float r)
		{
			if (IsEmpty)
			{
				return Vector2.zero;
			}
			bool inside = !IsCircle && ContainsPoint(c);
			if (IsCircle)
			{
				float dx = c.x - Center.x;
				float dy = c.y - Center.y;
				float len = (float)Math.Sqrt(dx * dx + dy * dy);
				float depth = Radius + r - len;
				if (depth <= 0f)
				{
					return Vector2.zero;
				}
				return len < 1e-6f ? new Vector2(0f, depth) : new Vector2(dx / len * depth, dy / len * depth);
			}
			float dist = DistanceToOutline(c, out Vector2 q);
			if (dist == float.MaxValue || (!inside && dist >= r))
			{
				return Vector2.zero;
			}
			float qx = q.x - c.x;
			float qy = q.y - c.y;
			if (dist < 1e-6f)
			{
				return Vector2.zero;
			}
			if (inside)
			{
				return new Vector2(qx / dist * (dist + r), qy / dist * (dist + r));
			}
			return new Vector2(-qx / dist * (r - dist), -qy / dist * (r - dist));
		}
	}

	internal static class Geometry2D
	{
		public static float LengthSq(float x, float y)
		{
			return x * x + y * y;
		}

		public static Vector2 ClosestOnSegment(Vector2 p, Vector2 a, Vector2 b)
		{
			float abx = b.x - a.x;
			float aby = b.y - a.y;
			float len_sq = abx * abx + aby * aby;
			float t = len_sq < 1e-12f ? 0f : ((p.x - a.x) * abx + (p.y - a.y) * aby) / len_sq;
			t = Math.Max(0f, Math.Min(1f, t));
			return new Vector2(a.x + abx * t, a.y + aby * t);
		}

		private static float Cross(float ax, float ay, float bx, float by)
		{
			return ax * by - ay * bx;
		}

		public static bool SegmentsIntersect(Vector2 a, Vector2 b, Vector2 c, Vector2 d)
		{
			float d1 = Cross(b.x - a.x, b.y - a.y, c.x - a.x, c.y - a.y);
			float d2 = Cross(b.x - a.x, b.y - a.y, d.x - a.x, d.y - a.y);
			float d3 = Cross(d.x - c.x, d.y - c.y, a.x - c.x, a.y - c.y);
			float d4 = Cross(d.x - c.x, d.y - c.y, b.x - c.x, b.y - c.y);
			if (((d1 > 0f && d2 < 0f) || (d1 < 0f && d2 > 0f)) && ((d3 > 0f && d4 < 0f) || (d3 < 0f && d4 > 0f)))
			{
				return true;
			}
			return (d1 == 0f && OnSegment(a, b, c)) || (d2 == 0f && OnSegment(a, b, d))
				|| (d3 == 0f && OnSegment(c, d, a)) || (d4 == 0f && OnSegment(c, d, b));
		}

		private static bool OnSegment(Vector2 a, Vector2 b, Vector2 p)
		{
			return Math.Min(a.x, b.x) <= p.x && p.x <= Math.Max(a.x, b.x) && Math.Min(a.y, b.y) <= p.y && p.y <= Math.Max(a.y, b.y);
		}

		// Smallest t >= 0 with |o + d t - c| = r, for o outside the circle.
		public static bool RayCircle(Vector2 o, Vector2 d, Vector2 c, float r, out float t)
		{
			t = 0f;
			float mx = o.x - c.x;
			float my = o.y - c.y;
			float b = mx * d.x + my * d.y;
			float cc = mx * mx + my * my - r * r;
			float dd = d.x * d.x + d.y * d.y;
			float disc = b * b - dd * cc;
			if (r <= 0f || disc < 0f)
			{
				return false;
			}
			t = (-b - (float)Math.Sqrt(disc)) / dd;
			return t >= 0f;
		}

		// Smallest t >= 0 where o + d t crosses the segment a-b.
		public static bool RaySegment(Vector2 o, Vector2 d, Vector2 a, Vector2 b, out float t)
		{
			t = 0f;
			float ex = b.x - a.x;
			float ey = b.y - a.y;
			float denom = Cross(d.x, d.y, ex, ey);
			if (Math.Abs(denom) < 1e-12f)
			{
				return false;
			}
			float ax = a.x - o.x;
			float ay = a.y - o.y;
			t = Cross(ax, ay, ex, ey) / denom;
			float s = Cross(ax, ay, d.x, d.y) / denom;
			return t >= 0f && s >= 0f && s <= 1f;
		}

		// Ray against the segment a-b grown by r (a capsule): both end circles and both offset sides.
		public static bool RayCapsule(Vector2 o, Vector2 d, Vector2 a, Vector2 b, float r, out float t)
		{
			if (r <= 0f)
			{
				return RaySegment(o, d, a, b, out t);
			}
			t = float.MaxValue;
			bool hit = false;
			float s;
			if (RayCircle(o, d, a, r, out s) && s < t)
			{
				t = s;
				hit = true;
			}
			if (RayCircle(o, d, b, r, out s) && s < t)
			{
				t = s;
				hit = true;
			}
			float ex = b.x - a.x;
			float ey = b.y - a.y;
			float len = (float)Math.Sqrt(ex * ex + ey * ey);
			if (len > 1e-6f)
			{
				float nx = -ey / len * r;
				float ny = ex / len * r;
				if (RaySegment(o, d, new Vector2(a.x + nx, a.y + ny), new Vector2(b.x + nx, b.y + ny), out s) && s < t)
				{
					t = s;
					hit = true;
				}
				if (RaySegment(o, d, new Vector2(a.x - nx, a.y - ny), new Vector2(b.x - nx, b.y - ny), out s) && s < t)
				{
					t = s;
					hit = true;
				}
			}
			return hit;
		}
	}
}
