// Stand-in for the Unity engine's 2D physics: queries over the live colliders, and a simple step that moves bodies and sends trigger and collision messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Answers 2D ray, circle-cast and overlap queries and runs a simple step over the colliders
	/// and bodies passed to Register. Live drops destroyed components, sorts the rest by GameObject
	/// and then by component instance id, and keeps those on active objects. QueryColliders then
	/// applies the layer mask. Sweep casts each world shape and sorts the hits nearest first: the
	/// single-hit queries return the first hit, and the NonAlloc ones copy as many hits as fit.
	/// Simulate moves bodies by their velocity and pushes dynamic solid circles apart. It then
	/// collects overlapping pairs keyed by their two collider ids and compares them with the last
	/// step's contacts_, sending exit messages and then enter or stay messages to both sides.
	/// </summary>
	public struct RaycastHit2D
	{
		private Collider2D collider_;
		private Vector2 point_;
		private float distance_;

		internal RaycastHit2D(Collider2D collider, Vector2 point, float distance)
		{
			collider_ = collider;
			point_ = point;
			distance_ = distance;
		}

		public Collider2D collider
		{
			get { return collider_; }
		}

		public Vector2 point
		{
			get { return point_; }
			set { point_ = value; }
		}

		public float distance
		{
			get { return distance_; }
			set { distance_ = value; }
		}

		// The hit object's transform: that of the body the collider moves with, if it has one, as the engine gives it.
		public Transform transform
		{
			get { return collider_ == null ? null : collider_.Body != null ? collider_.Body.transform : collider_.transform; }
		}

		public static implicit operator bool(RaycastHit2D hit)
		{
			return hit.collider_ != null;
		}
	}

	public class Collision2D
	{
		internal Collision2D(Collider2D collider, Rigidbody2D rigidbody, Collider2D other_collider)
		{
			this.collider = collider;
			this.rigidbody = rigidbody;
			this.otherCollider = other_collider;
		}

		// The incoming collider and body; otherCollider is the receiver's own.
		public Collider2D collider { get; private set; }

		public Rigidbody2D rigidbody { get; private set; }

		public Collider2D otherCollider { get; private set; }

		public GameObject gameObject
		{
			get { return rigidbody != null ? rigidbody.gameObject : collider.gameObject; }
		}

		public Transform transform
		{
			get { return rigidbody != null ? rigidbody.transform : collider.transform; }
		}
	}

	public static class Physics2D
	{
		public const int DefaultRaycastLayers = ~(1 << 2);

		// Colliders closer than this count as touching during a step (the engine's default contact offset).
		private const float kContactOffset = 0.01f;

		private sealed class Entry
		{
			public Collider2D Collider;
			public Rigidbody2D Body;
			public Shape2D Shape;
		}

		private sealed class Contact
		{
			public Collider2D A;
			public Collider2D B;
			public Rigidbody2D BodyA;
			public Rigidbody2D BodyB;
			public bool Trigger;
		}

		private static Dictionary<(int, int), Contact> contacts_ = new Dictionary<(int, int), Contact>();

		#region Queries
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			List<RaycastHit2D> hits = Sweep(origin, 0f, direction, distance, layerMask);
			return hits.Count > 0 ? hits[0] : new RaycastHit2D();
		}

		public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			return Sweep(origin, 0f, direction, distance, layerMask).ToArray();
		}

		public static RaycastHit2D CircleCast(Vector2 origin, float radius, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			List<RaycastHit2D> hits = Sweep(origin, radius, direction, distance, layerMask);
			return hits.Count > 0 ? hits[0] : new RaycastHit2D();
		}

		public static RaycastHit2D[] CircleCastAll(Vector2 origin, float radius, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			return Sweep(origin, radius, direction, distance, layerMask).ToArray();
		}

		public static int CircleCastNonAlloc(Vector2 origin, float radius, Vector2 direction, RaycastHit2D[] results, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			List<RaycastHit2D> hits = Sweep(origin, radius, direction, distance, layerMask);
			int count = Math.Min(hits.Count, results.Length);
			for (int i = 0; i < count; i++)
			{
				results[i] = hits[i];
			}
			return count;
		}

		public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask = DefaultRaycastLayers)
		{
			return OverlapCircle(point, radius, layerMask).ToArray();
		}

		public static int OverlapCircleNonAlloc(Vector2 point, float radius, Collider2D[] results, int layerMask = DefaultRaycastLayers)
		{
			List<Collider2D> found = OverlapCircle(point, radius, layerMask);
			int count = Math.Min(found.Count, results.Length);
			for (int i = 0; i < count; i++)
			{
				results[i] = found[i];
			}
			return count;
		}

		// The colliders and bodies attached so far, so that a query needn't walk every object of the scene.
		private static readonly List<Component> sPhysicsComponents = new List<Component>();
		private static bool sPhysicsSorted = true;

		internal static void Register(Component component)
		{
			sPhysicsComponents.Add(component);
			sPhysicsSorted = false;
		}

		// What FindObjectsOfType<T> gives, in its order: the live ones of active GameObjects, by GameObject, then by component.
		private static List<T> Live<T>() where T : Component
		{
			sPhysicsComponents.RemoveAll(c => c.is_destroyed_);
			if (!sPhysicsSorted)
			{
				sPhysicsComponents.Sort((a, b) =>
				{
					int order = a.game_object_.GetInstanceID().CompareTo(b.game_object_.GetInstanceID());
					return order != 0 ? order : a.GetInstanceID().CompareTo(b.GetInstanceID());
				});
				sPhysicsSorted = true;
			}
			List<T> result = new List<T>();
			foreach (Component component in sPhysicsComponents)
			{
				T live = component as T;
				if (live != null && !live.game_object_.is_destroyed_ && live.game_object_.activeInHierarchy)
				{
					result.Add(live);
				}
			}
			return result;
		}

		private static List<Collider2D> QueryColliders(int layer_mask)
		{
			List<Collider2D> result = new List<Collider2D>();
			foreach (Collider2D collider in Live<Collider2D>())
			{
				if (collider.IsLive && (layer_mask & (1 << collider.gameObject.layer)) != 0)
				{
					result.Add(collider);
				}
			}
			return result;
		}

		private static List<Collider2D> OverlapCircle(Vector2 point, float radius, int layer_mask)
		{
			List<Collider2D> result = new List<Collider2D>();
			foreach (Collider2D collider in QueryColliders(layer_mask))
			{
				if (collider.GetWorldShape().OverlapsCircle(point, Math.Max(0f, radius)))
				{
					result.Add(collider);
				}
			}
			return result;
		}

		// Every collider that a circle of the radius (0: a ray) meets moving from origin along direction, nearest first.
		// A collider that already holds the origin is hit at distance 0, as the engine does by default.
		private static List<RaycastHit2D> Sweep(Vector2 origin, float radius, Vector2 direction, float distance, int layer_mask)
		{
			float len = (float)Math.Sqrt(direction.x * direction.x + direction.y * direction.y);
			Vector2 dir = len > 1e-6f ? new Vector2(direction.x / len, direction.y / len) : Vector2.zero;
			float max_distance = distance < 0f ? 0f : distance;
			List<RaycastHit2D> hits = new List<RaycastHit2D>();
			foreach (Collider2D collider in QueryColliders(layer_mask))
			{
				if (collider.GetWorldShape().Cast(origin, dir, Math.Max(0f, radius), max_distance, out float d, out Vector2 point))
				{
					hits.Add(new RaycastHit2D(collider, point, d));
				}
			}
			hits.Sort((a, b) => a.distance.CompareTo(b.distance));
			return hits;
		}
		#endregion

		#region Simulation
		/// <summary>
		/// Unlike the engine's step, bodies here only advance by their velocity, with no gravity,
		/// drag or forces. The only collision response is pushing dynamic solid circles out of
		/// solid colliders, where the engine separates every dynamic shape.
		/// </summary>
		public static bool Simulate(float step)
		{
			if (step <= 0f)
			{
				return false;
			}
			foreach (Rigidbody2D body in Live<Rigidbody2D>())
			{
				if (body != null && body.gameObject.activeInHierarchy)
				{
					body.Step(step);
				}
			}

			List<Entry> entries = new List<Entry>();
			foreach (Collider2D collider in Live<Collider2D>())
			{
				if (collider.IsLive)
				{
					entries.Add(new Entry { Collider = collider, Body = collider.Body, Shape = collider.GetWorldShape() });
				}
			}
			PushOutDynamicCircles(entries);

			Dictionary<(int, int), Contact> current = new Dictionary<(int, int), Contact>();
			for (int i = 0; i < entries.Count; i++)
			{
				Entry a = entries[i];
				if (a.Body == null)
				{
					continue;
				}
				for (int j = 0; j < entries.Count; j++)
				{
					Entry b = entries[j];
					if (i == j || (b.Body != null && j < i) || ReferenceEquals(a.Body, b.Body))
					{
						continue;
					}
					bool trigger = a.Collider.isTrigger || b.Collider.isTrigger;
					if (!trigger && !a.Body.IsDynamic && (b.Body == null || !b.Body.IsDynamic))
					{
						continue;
					}
					if (a.Shape.Overlaps(b.Shape, kContactOffset))
					{
						int id_a = a.Collider.GetInstanceID();
						int id_b = b.Collider.GetInstanceID();
						Contact contact = new Contact { A = a.Collider, B = b.Collider, BodyA = a.Body, BodyB = b.Body, Trigger = trigger };
						current[id_a < id_b ? (id_a, id_b) : (id_b, id_a)] = contact;
					}
				}
			}

			List<KeyValuePair<string, Contact>> messages = new List<KeyValuePair<string, Contact>>();
			foreach (KeyValuePair<(int, int), Contact> pair in contacts_)
			{
				if (!current.TryGetValue(pair.Key, out Contact now) || now.Trigger != pair.Value.Trigger)
				{
					messages.Add(new KeyValuePair<string, Contact>(pair.Value.Trigger ? "OnTriggerExit2D" : "OnCollisionExit2D", pair.Value));
				}
			}
			foreach (KeyValuePair<(int, int), Contact> pair in current)
			{
				bool staying = contacts_.TryGetValue(pair.Key, out Contact before) && before.Trigger == pair.Value.Trigger;
				string kind = pair.Value.Trigger ? "OnTrigger" : "OnCollision";
				messages.Add(new KeyValuePair<string, Contact>(kind + (staying ? "Stay2D" : "Enter2D"), pair.Value));
			}
			contacts_ = current;

			foreach (KeyValuePair<string, Contact> message in messages)
			{
				Contact c = message.Value;
				Send(message.Key, c.Trigger, c.A, c.BodyA, c.B, c.BodyB);
				Send(message.Key, c.Trigger, c.B, c.BodyB, c.A, c.BodyA);
			}
			return true;
		}

		// The message goes to the receiving collider's GameObject and its body's; a solid collider touching a trigger
		// hears it through its body alone (or itself when it has none).
		private static void Send(string message, bool trigger, Collider2D self, Rigidbody2D self_body, Collider2D other, Rigidbody2D other_body)
		{
			object argument = trigger ? (object)other : new Collision2D(other, other_body, self);
			GameObject body_object = self_body != null ? self_body.gameObject : null;
			GameObject own_object = self != null ? self.gameObject : null;
			if (trigger && !self.isTrigger && body_object != null)
			{
				own_object = null;
			}
			if (own_object != null)
			{
				own_object.SendMessage(message, argument, SendMessageOptions.DontRequireReceiver);
			}
			if (body_object != null && !ReferenceEquals(body_object, own_object))
			{
				body_object.SendMessage(message, argument, SendMessageOptions.DontRequireReceiver);
			}
		}

		// Keeps dynamic bodies' solid circles out of the other solid colliders, and stops their motion into them.
		private static void PushOutDynamicCircles(List<Entry> entries)
		{
			HashSet<Rigidbody2D> moved = new HashSet<Rigidbody2D>();
			foreach (Entry e in entries)
			{
				if (e.Body == null || !e.Body.IsDynamic || e.Collider.isTrigger || !e.Shape.IsCircle)
				{
					continue;
				}
				foreach (Entry o in entries)
				{
					if (ReferenceEquals(o, e) || o.Collider.isTrigger || ReferenceEquals(o.Body, e.Body) || !e.Shape.BoundsOverlap(o.Shape, 0f))
					{
						continue;
					}
					Vector2 push = o.Shape.PushOutCircle(e.Shape.Center, e.Shape.Radius);
					if (push.x == 0f && push.y == 0f)
					{
						continue;
					}
					if (o.Body != null && o.Body.IsDynamic && o.Shape.IsCircle)
					{
						push = new Vector2(push.x * 0.5f, push.y * 0.5f);
					}
					Vector2 p = e.Body.position;
					e.Body.position = new Vector2(p.x + push.x, p.y + push.y);
					e.Shape.Center = new Vector2(e.Shape.Center.x + push.x, e.Shape.Center.y + push.y);
					float len = (float)Math.Sqrt(push.x * push.x + push.y * push.y);
					float nx = push.x / len;
					float ny = push.y / len;
					Vector2 v = e.Body.velocity;
					float into = v.x * nx + v.y * ny;
					if (into < 0f)
					{
						e.Body.velocity = new Vector2(v.x - nx * into, v.y - ny * into);
					}
					moved.Add(e.Body);
				}
			}
			foreach (Entry e in entries)
			{
				if (e.Body != null && moved.Contains(e.Body))
				{
					e.Shape = e.Collider.GetWorldShape();
				}
			}
		}
		#endregion
	}
}
