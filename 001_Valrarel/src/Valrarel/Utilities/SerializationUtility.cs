/*
 * Serialization helpers: a surrogate selector that lets binary formatters write and read the
 * engine's value types (vectors, quaternions, colors, rects), which aren't serializable themselves,
 * and types (System.Type), which the .NET runtime doesn't serialize, by their assembly-qualified name.
 */
using System;
using System.Runtime.Serialization;
using UnityEngine;

namespace Valrarel.Utilities
{
	public static class SerializationUtility
	{
		#region Methods
		/// <summary>
		/// Builds a surrogate selector to assign to a binary formatter's SurrogateSelector; each
		/// surrogate is registered for a streaming context with all states.
		/// </summary>
		public static SurrogateSelector CreateUnitySurrogateSelector()
		{
			SurrogateSelector selector = new SurrogateSelector();
			StreamingContext context = new StreamingContext(StreamingContextStates.All);

			selector.AddSurrogate(typeof(Vector2), context, new FloatsSurrogate(
				(o) => { Vector2 v = (Vector2)o; return new float[] { v.x, v.y }; },
				(f) => new Vector2(f[0], f[1]), 2));
			selector.AddSurrogate(typeof(Vector3), context, new FloatsSurrogate(
				(o) => { Vector3 v = (Vector3)o; return new float[] { v.x, v.y, v.z }; },
				(f) => new Vector3(f[0], f[1], f[2]), 3));
			selector.AddSurrogate(typeof(Vector4), context, new FloatsSurrogate(
				(o) => { Vector4 v = (Vector4)o; return new float[] { v.x, v.y, v.z, v.w }; },
				(f) => new Vector4(f[0], f[1], f[2], f[3]), 4));
			selector.AddSurrogate(typeof(Quaternion), context, new FloatsSurrogate(
				(o) => { Quaternion q = (Quaternion)o; return new float[] { q.x, q.y, q.z, q.w }; },
				(f) => new Quaternion(f[0], f[1], f[2], f[3]), 4));
			selector.AddSurrogate(typeof(Color), context, new FloatsSurrogate(
				(o) => { Color c = (Color)o; return new float[] { c.r, c.g, c.b, c.a }; },
				(f) => new Color(f[0], f[1], f[2], f[3]), 4));
			selector.AddSurrogate(typeof(Rect), context, new FloatsSurrogate(
				(o) => { Rect r = (Rect)o; return new float[] { r.x, r.y, r.width, r.height }; },
				(f) => new Rect(f[0], f[1], f[2], f[3]), 4));
			// Type objects at run time are instances of a runtime subclass of Type, so the
			// surrogate is keyed on that subclass (typeof(Type).GetType()); a key of typeof(Type)
			// itself would not match them.
			selector.AddSurrogate(typeof(Type).GetType(), context, new TypeSurrogate());

			return selector;
		}
		#endregion

		#region Surrogate
		// A type is written as a reference by name, which reads back as the type itself.
		private class TypeSurrogate : ISerializationSurrogate
		{
			public void GetObjectData(object obj, SerializationInfo info, StreamingContext context)
			{
				// Redirecting the stored type to TypeReference means that, on reading, the
				// formatter builds a TypeReference and takes the Type it resolves, rather than
				// calling this surrogate's SetObjectData.
				info.SetType(typeof(TypeReference));
				info.AddValue("name", ((Type)obj).AssemblyQualifiedName);
			}

			public object SetObjectData(object obj, SerializationInfo info, StreamingContext context, ISurrogateSelector selector)
			{
				// Type.GetType returns null when the stored assembly-qualified name no longer
				// resolves, so the read value is null in that case.
				return Type.GetType(info.GetString("name"));
			}
		}

		[Serializable]
		private class TypeReference : ISerializable, IObjectReference
		{
			private readonly string name_;

			/// <summary>
			/// The formatter calls this private constructor through ISerializable when it reads the
			/// object back, taking the same "name" entry the surrogate wrote.
			/// </summary>
			private TypeReference(SerializationInfo info, StreamingContext context)
			{
				name_ = info.GetString("name");
			}

			public void GetObjectData(SerializationInfo info, StreamingContext context)
			{
				info.AddValue("name", name_);
			}

			public object GetRealObject(StreamingContext context)
			{
				// As an IObjectReference, this object is replaced by whatever this returns once
				// reading completes, so callers receive the Type itself.
				return Type.GetType(name_);
			}
		}

		/// <summary>
		/// Writes a value as its float components ("f0", "f1", ...) and builds it back from them
		/// </summary>
		private class FloatsSurrogate : ISerializationSurrogate
		{
			private readonly Func<object, float[]> to_floats_;
			private readonly Func<float[], object> from_floats_;
			private readonly int count_;

			public FloatsSurrogate(Func<object, float[]> to_floats, Func<float[], object> from_floats, int count)
			{
				to_floats_ = to_floats;
				from_floats_ = from_floats;
				count_ = count;
			}

			public void GetObjectData(object obj, SerializationInfo info, StreamingContext context)
			{
				float[] floats = to_floats_(obj);
				for (int i = 0; i < floats.Length; i++)
				{
					// Each component is stored under its index; for example, a Vector3 (1, 2, 3)
					// is written as f0=1, f1=2, f2=3.
					info.AddValue("f" + i, floats[i]);
				}
			}

			public object SetObjectData(object obj, SerializationInfo info, StreamingContext context, ISurrogateSelector selector)
			{
				// count_ is fixed at registration and must equal the length of the array that
				// to_floats_ returns; GetSingle throws if one of the "f" keys is missing.
				float[] floats = new float[count_];
				for (int i = 0; i < count_; i++)
				{
					floats[i] = info.GetSingle("f" + i);
				}

				return from_floats_(floats);
			}
		}
		#endregion
	}
}
