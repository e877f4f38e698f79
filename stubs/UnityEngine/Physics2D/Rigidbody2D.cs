// Stand-in for the Unity engine's Rigidbody2D: a body that Physics2D.Simulate moves by its velocity.
using System;

namespace UnityEngine
{
	public class Rigidbody2D : Component
	{
		public Vector2 velocity { get; set; }

		public bool isKinematic { get; set; }

		public Vector2 position
		{
			get
			{
				Vector3 p = transform.position;
				return new Vector2(p.x, p.y);
			}
			set
			{
				Vector3 p = transform.position;
				transform.position = new Vector3(value.x, value.y, p.z);
			}
		}

		// Dynamic bodies get collision messages and are pushed out of solid colliders.
		internal bool IsDynamic
		{
			get { return !isKinematic; }
		}

		internal void Step(float step)
		{
			Vector2 v = velocity;
			if (v.x != 0f || v.y != 0f)
			{
				Vector2 p = position;
				position = new Vector2(p.x + v.x * step, p.y + v.y * step);
			}
		}
	}
}
