// Stand-in for the Unity engine: Rect (2D area), Bounds (axis-aligned box) and Ray value types.
using System;
using System.Globalization;

namespace UnityEngine
{
	[Serializable]
	public struct Rect : IEquatable<Rect>
	{
		private float m_XMin;
		private float m_YMin;
		private float m_Width;
		private float m_Height;

		public Rect(float x, float y, float width, float height)
		{
			m_XMin = x;
			m_YMin = y;
			m_Width = width;
			m_Height = height;
		}

		public Rect(Vector2 position, Vector2 size)
		{
			m_XMin = position.x;
			m_YMin = position.y;
			m_Width = size.x;
			m_Height = size.y;
		}

		public Rect(Rect source)
		{
			m_XMin = source.m_XMin;
			m_YMin = source.m_YMin;
			m_Width = source.m_Width;
			m_Height = source.m_Height;
		}

		public static Rect MinMaxRect(float xmin, float ymin, float xmax, float ymax)
		{
			return new Rect(xmin, ymin, xmax - xmin, ymax - ymin);
		}

		public void Set(float x, float y, float width, float height)
		{
			m_XMin = x;
			m_YMin = y;
			m_Width = width;
			m_Height = height;
		}

		public float x { get { return m_XMin; } set { m_XMin = value; } }
		public float y { get { return m_YMin; } set { m_YMin = value; } }
		public float width { get { return m_Width; } set { m_Width = value; } }
		public float height { get { return m_Height; } set { m_Height = value; } }

		public Vector2 position
		{
			get { return new Vector2(m_XMin, m_YMin); }
			set
			{
				m_XMin = value.x;
				m_YMin = value.y;
			}
		}

		public Vector2 size
		{
			get { return new Vector2(m_Width, m_Height); }
			set
			{
				m_Width = value.x;
				m_Height = value.y;
			}
		}

		public Vector2 center
		{
			get { return new Vector2(m_XMin + m_Width / 2f, m_YMin + m_Height / 2f); }
			set
			{
				m_XMin = value.x - m_Width / 2f;
				m_YMin = value.y - m_Height / 2f;
			}
		}

		public Vector2 min
		{
			get { return new Vector2(xMin, yMin); }
			set
			{
				xMin = value.x;
				yMin = value.y;
			}
		}

		public Vector2 max
		{
			get { return new Vector2(xMax, yMax); }
			set
			{
				xMax = value.x;
				yMax = value.y;
			}
		}

		// Moving one edge keeps the opposite edge in place, as the engine does.
		public float xMin
		{
			get { return m_XMin; }
			set
			{
				float old_max = xMax;
				m_XMin = value;
				m_Width = old_max - m_XMin;
			}
		}

		public float yMin
		{
			get { return m_YMin; }
			set
			{
				float old_max = yMax;
				m_YMin = value;
				m_Height = old_max - m_YMin;
			}
		}

		public float xMax
		{
			get { return m_XMin + m_Width; }
			set { m_Width = value - m_XMin; }
		}

		public float yMax
		{
			get { return m_YMin + m_Height; }
			set { m_Height = value - m_YMin; }
		}

		public bool Contains(Vector2 point)
		{
			return point.x >= xMin && point.x < xMax && point.y >= yMin && point.y < yMax;
		}

		public bool Contains(Vector3 point)
		{
			return Contains(new Vector2(point.x, point.y));
		}

		public bool Contains(Vector3 point, bool allowInverse)
		{
			// For a rect with negative width or height, this stub puts the corners in order and
			// then tests min-inclusive, max-exclusive. Unity instead includes the original
			// xMin/yMin edge and excludes the original xMax/yMax edge, so the boundaries differ
			// from Unity. For example, with Rect(2, 0, -2, 1), the point (2, 0.5) is outside here
			// but inside in Unity, and (0, 0.5) is inside here but outside in Unity.
			return allowInverse ? OrderMinMax(this).Contains(point) : Contains(point);
		}

		private static Rect OrderMinMax(Rect rect)
		{
			return MinMaxRect(Math.Min(rect.xMin, rect.xMax), Math.Min(rect.yMin, rect.yMax), Math.Max(rect.xMin, rect.xMax), Math.Max(rect.yMin, rect.yMax));
		}

		public bool Overlaps(Rect other)
		{
			return other.xMax > xMin && other.xMin < xMax && other.yMax > yMin && other.yMin < yMax;
		}

		public static bool operator ==(Rect lhs, Rect rhs) { return lhs.Equals(rhs); }
		public static bool operator !=(Rect lhs, Rect rhs) { return !lhs.Equals(rhs); }

		public bool Equals(Rect other)
		{
			return m_XMin.Equals(other.m_XMin) && m_YMin.Equals(other.m_YMin) && m_Width.Equals(other.m_Width) && m_Height.Equals(other.m_Height);
		}

		public override bool Equals(object other) { return other is Rect && Equals((Rect)other); }
		public override int GetHashCode() { return m_XMin.GetHashCode() ^ (m_Width.GetHashCode() << 2) ^ (m_YMin.GetHashCode() >> 2) ^ (m_Height.GetHashCode() >> 1); }

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", m_XMin, m_YMin, m_Width, m_Height);
		}
	}

	[Serializable]
	public struct Bounds : IEquatable<Bounds>
	{
		private Vector3 m_Center;
		private Vector3 m_Extents;

		public Bounds(Vector3 center, Vector3 size)
		{
			m_Center = center;
			m_Extents = size * 0.5f;
		}

		public Vector3 center { get { return m_Center; } set { m_Center = value; } }
		public Vector3 extents { get { return m_Extents; } set { m_Extents = value; } }
		public Vector3 size { get { return m_Extents * 2f; } set { m_Extents = value * 0.5f; } }
		public Vector3 min { get { return m_Center - m_Extents; } set { SetMinMax(value, max); } }
		public Vector3 max { get { return m_Center + m_Extents; } set { SetMinMax(min, value); } }

		public void SetMinMax(Vector3 min, Vector3 max)
		{
			m_Extents = (max - min) * 0.5f;
			m_Center = min + m_Extents;
		}

		public static bool operator ==(Bounds lhs, Bounds rhs) { return lhs.center == rhs.center && lhs.extents == rhs.extents; }
		public static bool operator !=(Bounds lhs, Bounds rhs) { return !(lhs == rhs); }

		public bool Equals(Bounds other) { return m_Center.Equals(other.m_Center) && m_Extents.Equals(other.m_Extents); }
		public override bool Equals(object other) { return other is Bounds && Equals((Bounds)other); }
		public override int GetHashCode() { return m_Center.GetHashCode() ^ (m_Extents.GetHashCode() << 2); }

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "Center: {0}, Extents: {1}", m_Center.ToString("F2"), m_Extents.ToString("F2"));
		}
	}

	[Serializable]
	public struct Ray
	{
		private Vector3 m_Origin;
		private Vector3 m_Direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			m_Origin = origin;
			m_Direction = direction.normalized;
		}

		public Vector3 origin { get { return m_Origin; } set { m_Origin = value; } }
		public Vector3 direction { get { return m_Direction; } set { m_Direction = value.normalized; } }

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "Origin: {0}, Dir: {1}", m_Origin.ToString("F2"), m_Direction.ToString("F2"));
		}
	}
}
