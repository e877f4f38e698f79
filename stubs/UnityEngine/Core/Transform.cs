// Stand-in for the Unity engine's Transform: the parent/child hierarchy and positions composed through it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal Transform parent_;
		internal readonly List<Transform> children_ = new List<Transform>();
		private Vector3 local_position_ = Vector3.zero;
		private Quaternion local_rotation_ = Quaternion.identity;
		private Vector3 local_scale_ = Vector3.one;

		#region hierarchy

		public Transform parent
		{
			get { return parent_; }
			// For a RectTransform this sets the parent silently, while Unity also logs a warning
			// advising SetParent with worldPositionStays false.
			set { SetParent(value, true); }
		}

		public int childCount
		{
			get { return children_.Count; }
		}

		public Transform GetChild(int index)
		{
			if (index < 0 || index >= children_.Count)
			{
				throw new UnityException("Transform child out of bounds");
			}
			return children_[index];
		}

		public void SetParent(Transform parent)
		{
			SetParent(parent, true);
		}

		public void SetParent(Transform parent, bool worldPositionStays)
		{
			if ((object)parent != null && parent.is_destroyed_)
			{
				parent = null;
			}
			if (ReferenceEquals(parent, parent_))
			{
				return;
			}
			for (Transform ancestor = parent; ancestor != null; ancestor = ancestor.parent_)
			{
				if (ReferenceEquals(ancestor, this))
				{
					Debug.LogError("SetParent: '" + name + "' can't be parented to its own child '" + parent.name + "'.");
					return;
				}
			}
			Vector3 world_position = position;
			Quaternion world_rotation = rotation;
			Vector3 world_scale = lossyScale;
			bool was_active = game_object_.activeInHierarchy;
			if (parent_ != null)
			{
				Transform old_root = parent_;
				while (old_root.parent_ != null)
				{
					old_root = old_root.parent_;
				}
				game_object_.scene_handle_ = old_root.game_object_.scene_handle_;
				parent_.children_.Remove(this);
			}
			parent_ = parent;
			if (parent != null)
			{
				parent.children_.Add(this);
			}
			if (worldPositionStays)
			{
				position = world_position;
				rotation = world_rotation;
				Vector3 parent_scale = parent_ == null ? Vector3.one : parent_.lossyScale;
				local_scale_ = new Vector3(SafeDivide(world_scale.x, parent_scale.x), SafeDivide(world_scale.y, parent_scale.y), SafeDivide(world_scale.z, parent_scale.z));
			}
			bool is_active = game_object_.activeInHierarchy;
			if (was_active != is_active)
			{
				if (is_active)
				{
					EngineLoop.ActivateHierarchy(game_object_);
				}
				else
				{
					EngineLoop.DeactivateHierarchy(game_object_);
				}
			}
		}

		// Used while Instantiate builds a copy: no world-space fix-up and no messages.
		internal void AttachRaw(Transform parent)
		{
			parent_ = parent;
			parent.children_.Add(this);
		}

		internal void DetachRaw()
		{
			if (parent_ != null)
			{
				parent_.children_.Remove(this);
				parent_ = null;
			}
		}

		// When a GameObject swaps its Transform for a RectTransform, the new one takes the old one's place.
		internal void TakeHierarchyFrom(Transform old)
		{
			local_position_ = old.local_position_;
			local_rotation_ = old.local_rotation_;
			local_scale_ = old.local_scale_;
			parent_ = old.parent_;
			if (parent_ != null)
			{
				parent_.children_[parent_.children_.IndexOf(old)] = this;
			}
			foreach (Transform child in old.children_)
			{
				child.parent_ = this;
				children_.Add(child);
			}
			old.children_.Clear();
			old.parent_ = null;
		}

		internal void CopyLocalValues(Transform source)
		{
			local_position_ = source.local_position_;
			local_rotation_ = source.local_rotation_;
			local_scale_ = source.local_scale_;
		}

		public Transform Find(string n)
		{
			if (n == null)
			{
				throw new ArgumentNullException("n");
			}
			Transform current = this;
			foreach (string part in n.Split('/'))
			{
				if (part.Length == 0)
				{
					continue;
				}
				Transform next = null;
				foreach (Transform child in current.children_)
				{
					if (child.name == part)
					{
						next = child;
						break;
					}
				}
				if (next == null)
				{
					return null;
				}
				current = next;
			}
			return current;
		}

		public Transform FindChild(string n)
		{
			return Find(n);
		}

		#endregion

		#region positions

		public Vector3 localPosition
		{
			get { return local_position_; }
			set { local_position_ = value; }
		}

		public Quaternion localRotation
		{
			get { return local_rotation_; }
			set { local_rotation_ = value; }
		}

		public Vector3 localEulerAngles
		{
			get { return local_rotation_.eulerAngles; }
			set { local_rotation_ = Quaternion.Euler(value); }
		}

		public Vector3 localScale
		{
			get { return local_scale_; }
			set { local_scale_ = value; }
		}

		public Vector3 position
		{
			get { return parent_ == null ? local_position_ : parent_.TransformPoint(local_position_); }
			set { local_position_ = parent_ == null ? value : parent_.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parent_ == null ? local_rotation_ : parent_.rotation * local_rotation_; }
			set { local_rotation_ = parent_ == null ? value : Quaternion.Inverse(parent_.rotation) * value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		// Like the engine's, exact without rotation and an approximation when rotated parents scale unevenly.
		public Vector3 lossyScale
		{
			get { return parent_ == null ? local_scale_ : Vector3.Scale(parent_.lossyScale, local_scale_); }
		}

		public Vector3 right
		{
			get { return rotation * Vector3.right; }
			set { rotation = Quaternion.FromToRotation(Vector3.right, value); }
		}

		public Vector3 up
		{
			get { return rotation * Vector3.up; }
			set { rotation = Quaternion.FromToRotation(Vector3.up, value); }
		}

		public Vector3 forward
		{
			get { return rotation * Vector3.forward; }
			set { rotation = Quaternion.LookRotation(value); }
		}

		public Vector3 TransformPoint(Vector3 position)
		{
			Vector3 in_parent = local_position_ + local_rotation_ * Vector3.Scale(local_scale_, position);
			return parent_ == null ? in_parent : parent_.TransformPoint(in_parent);
		}

		public Vector3 InverseTransformPoint(Vector3 position)
		{
			Vector3 in_parent = parent_ == null ? position : parent_.InverseTransformPoint(position);
			Vector3 unrotated = Quaternion.Inverse(local_rotation_) * (in_parent - local_position_);
			return new Vector3(SafeDivide(unrotated.x, local_scale_.x), SafeDivide(unrotated.y, local_scale_.y), SafeDivide(unrotated.z, local_scale_.z));
		}

		public void Rotate(float xAngle, float yAngle, float zAngle)
		{
			local_rotation_ = local_rotation_ * Quaternion.Euler(xAngle, yAngle, zAngle);
		}

		public void Rotate(Vector3 axis, float angle)
		{
			local_rotation_ = local_rotation_ * Quaternion.AngleAxis(angle, axis);
		}

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion turn = Quaternion.AngleAxis(angle, axis);
			position = point + turn * (position - point);
			rotation = turn * rotation;
		}

		private static float SafeDivide(float value, float by)
		{
			return by == 0f ? 0f : value / by;
		}

		#endregion
	}
}
