// Stand-in for the Unity engine: renderers, lights, sorting layers, gizmos and IMGUI events, holding their values and drawing nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Renderers add themselves to sAll when constructed, and Camera reads their bounds,
	/// HasSomethingToDraw and isVisible to decide on render messages. Subclasses supply local
	/// bounds, which TransformBounds turns into a world box from the eight transformed corners.
	/// Materials are copied on the first read of material or materials, tracked per slot in
	/// instanced_. sortingLayerName maps through SortingLayer's name list. Lights, gizmos, IMGUI
	/// events and GUIUtility only store values or pass points through.
	/// </summary>
	public struct SortingLayer
	{
		private static readonly List<string> names_ = new List<string> { "Default" };

		public int id { get; private set; }
		public string name { get { return IDToName(id); } }
		public int value { get { return id; } }

		public static SortingLayer[] layers
		{
			get
			{
				SortingLayer[] result = new SortingLayer[names_.Count];
				for (int i = 0; i < result.Length; ++i)
				{
					result[i] = new SortingLayer { id = i };
				}
				return result;
			}
		}

		// Layers are numbered in the order their names are first seen ("Default" is 0).
		public static int NameToID(string name)
		{
			if (string.IsNullOrEmpty(name))
			{
				return 0;
			}
			// An unknown name adds a new layer here, which the engine's NameToID does not do at
			// run time, since its sorting layers come from the project settings and their ids are
			// not list positions.
			int index = names_.IndexOf(name);
			if (index < 0)
			{
				names_.Add(name);
				index = names_.Count - 1;
			}
			return index;
		}

		public static string IDToName(int id)
		{
			return id >= 0 && id < names_.Count ? names_[id] : string.Empty;
		}

		public static int GetLayerValueFromID(int id)
		{
			return id;
		}

		public static int GetLayerValueFromName(string name)
		{
			return NameToID(name);
		}

		public static bool IsValid(int id)
		{
			return id >= 0 && id < names_.Count;
		}
	}

	public enum ShadowCastingMode
	{
		Off = 0,
		On = 1,
		TwoSided = 2,
		ShadowsOnly = 3
	}

	public class Renderer : Component
	{
		internal static readonly List<Renderer> sAll = new List<Renderer>();

		private bool enabled_ = true;
		private Material[] shared_materials_ = new Material[0];
		private bool[] instanced_ = new bool[0];
		private MaterialPropertyBlock property_block_;
		private int sorting_layer_id_;

		public Renderer()
		{
			sAll.Add(this);
		}

		public bool enabled { get { return enabled_; } set { enabled_ = value; } }
		public int sortingOrder { get; set; }
		public int sortingLayerID { get { return sorting_layer_id_; } set { sorting_layer_id_ = value; } }
		public string sortingLayerName { get { return SortingLayer.IDToName(sorting_layer_id_); } set { sorting_layer_id_ = SortingLayer.NameToID(value); } }
		public bool isVisible { get; internal set; }
		public ShadowCastingMode shadowCastingMode { get; set; }
		public bool receiveShadows { get; set; }
		public uint renderingLayerMask { get; set; } = 1;
		public int lightmapIndex { get; set; } = -1;
		public bool allowOcclusionWhenDynamic { get; set; } = true;

		public Material sharedMaterial
		{
			get { return shared_materials_.Length > 0 ? shared_materials_[0] : null; }
			set
			{
				if (shared_materials_.Length == 0)
				{
					shared_materials_ = new Material[1];
					instanced_ = new bool[1];
				}
				shared_materials_[0] = value;
				instanced_[0] = false;
			}
		}

		public Material[] sharedMaterials
		{
			get { return (Material[])shared_materials_.Clone(); }
			set
			{
				shared_materials_ = value != null ? (Material[])value.Clone() : new Material[0];
				instanced_ = new bool[shared_materials_.Length];
			}
		}

		// Like the engine, reading material gives this renderer its own copy of the shared material the first time.
		public Material material
		{
			get
			{
				if (shared_materials_.Length == 0)
				{
					return null;
				}
				InstanceMaterial(0);
				return shared_materials_[0];
			}
			set
			{
				sharedMaterial = value;
				if (instanced_.Length > 0)
				{
					instanced_[0] = true;
				}
			}
		}

		public Material[] materials
		{
			get
			{
				for (int i = 0; i < shared_materials_.Length; ++i)
				{
					InstanceMaterial(i);
				}
				return (Material[])shared_materials_.Clone();
			}
			set
			{
				sharedMaterials = value;
				for (int i = 0; i < instanced_.Length; ++i)
				{
					instanced_[i] = true;
				}
			}
		}

		private void InstanceMaterial(int index)
		{
			Material shared = shared_materials_[index];
			if (!instanced_[index] && shared != null)
			{
				Material copy = new Material(shared);
				copy.name = shared.name + " (Instance)";
				shared_materials_[index] = copy;
			}
			instanced_[index] = true;
		}

		public virtual Bounds bounds
		{
			get
			{
				Bounds local;
				if (TryGetLocalBounds(out local))
				{
					return TransformBounds(local);
				}
				return new Bounds(transform.position, Vector3.zero);
			}
		}

		internal virtual bool TryGetLocalBounds(out Bounds local)
		{
			local = new Bounds(Vector3.zero, Vector3.zero);
			return false;
		}

		internal virtual bool HasSomethingToDraw { get { return true; } }

		protected Bounds TransformBounds(Bounds local)
		{
			Vector3 min = local.min;
			Vector3 max = local.max;
			Vector3 world_min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
			Vector3 world_max = new Vector3(float.MinValue, float.MinValue, float.MinValue);
			for (int i = 0; i < 8; ++i)
			{
				Vector3 corner = new Vector3((i & 1) == 0 ? min.x : max.x, (i & 2) == 0 ? min.y : max.y, (i & 4) == 0 ? min.z : max.z);
				Vector3 world = transform.TransformPoint(corner);
				world_min = Vector3.Min(world_min, world);
				world_max = Vector3.Max(world_max, world);
			}
			return new Bounds((world_min + world_max) * 0.5f, world_max - world_min);
		}

		public bool HasPropertyBlock()
		{
			return property_block_ != null && !property_block_.isEmpty;
		}

		public void SetPropertyBlock(MaterialPropertyBlock properties)
		{
			if (properties == null)
			{
				property_block_ = null;
				return;
			}
			if (property_block_ == null)
			{
				property_block_ = new MaterialPropertyBlock();
			}
			property_block_.CopyFrom(properties);
		}

		public void GetPropertyBlock(MaterialPropertyBlock dest)
		{
			if (dest == null)
			{
				throw new ArgumentNullException("dest");
			}
			if (property_block_ == null)
			{
				dest.Clear();
			}
			else
			{
				dest.CopyFrom(property_block_);
			}
		}

		public void GetMaterials(List<Material> m)
		{
			m.Clear();
			m.AddRange(materials);
		}

		public void GetSharedMaterials(List<Material> m)
		{
			m.Clear();
			m.AddRange(shared_materials_);
		}
	}

	public enum SpriteDrawMode
	{
		Simple = 0,
		Sliced = 1,
		Tiled = 2
	}

	public enum SpriteTileMode
	{
		Continuous = 0,
		Adaptive = 1
	}

	public enum SpriteMaskInteraction
	{
		None = 0,
		VisibleInsideMask = 1,
		VisibleOutsideMask = 2
	}

	public enum SpriteSortPoint
	{
		Center = 0,
		Pivot = 1
	}

	public sealed class SpriteRenderer : Renderer
	{
		private static Material default_material_;
		private Sprite sprite_;
		private Vector2 size_;

		// A new sprite renderer draws with the shared default sprite material, as in the engine.
		public SpriteRenderer()
		{
			if (default_material_ == null)
			{
				default_material_ = new Material(Shader.Find("Sprites/Default"));
				default_material_.name = "Sprites-Default";
			}
			sharedMaterial = default_material_;
		}

		public Sprite sprite
		{
			get { return sprite_; }
			set
			{
				sprite_ = value;
				if (value != null && drawMode == SpriteDrawMode.Simple)
				{
					size_ = new Vector2(value.rect.width / value.pixelsPerUnit, value.rect.height / value.pixelsPerUnit);
				}
			}
		}

		public Color color { get; set; } = new Color(1f, 1f, 1f, 1f);
		public bool flipX { get; set; }
		public bool flipY { get; set; }
		public SpriteDrawMode drawMode { get; set; }
		public SpriteTileMode tileMode { get; set; }
		public float adaptiveModeThreshold { get; set; } = 0.5f;
		public SpriteMaskInteraction maskInteraction { get; set; }
		public SpriteSortPoint spriteSortPoint { get; set; }
		public Vector2 size { get { return size_; } set { size_ = value; } }

		internal override bool HasSomethingToDraw { get { return sprite_ != null; } }

		internal override bool TryGetLocalBounds(out Bounds local)
		{
			if (sprite_ == null)
			{
				local = new Bounds(Vector3.zero, Vector3.zero);
				return false;
			}
			local = sprite_.bounds;
			if (drawMode != SpriteDrawMode.Simple)
			{
				Vector2 pivot = new Vector2(sprite_.pivot.x / sprite_.rect.width, sprite_.pivot.y / sprite_.rect.height);
				local = new Bounds(new Vector3((0.5f - pivot.x) * size_.x, (0.5f - pivot.y) * size_.y, 0f), new Vector3(size_.x, size_.y, 0f));
			}
			Vector3 center = local.center;
			if (flipX)
			{
				center.x = -center.x;
			}
			if (flipY)
			{
				center.y = -center.y;
			}
			local.center = center;
			return true;
		}
	}

	public enum LineAlignment
	{
		View = 0,
		Local = 1,
		TransformZ = 1
	}

	public enum LineTextureMode
	{
		Stretch = 0,
		Tile = 1,
		DistributePerSegment = 2,
		RepeatPerSegment = 3
	}

	public sealed class LineRenderer : Renderer
	{
		private readonly List<Vector3> positions_ = new List<Vector3> { Vector3.zero, new Vector3(0f, 0f, 1f) };

		public bool useWorldSpace { get; set; } = true;
		public bool loop { get; set; }
		public float startWidth { get; set; } = 1f;
		public float endWidth { get; set; } = 1f;
		public float widthMultiplier { get; set; } = 1f;
		public Color startColor { get; set; } = new Color(1f, 1f, 1f, 1f);
		public Color endColor { get; set; } = new Color(1f, 1f, 1f, 1f);
		public int numCornerVertices { get; set; }
		public int numCapVertices { get; set; }
		public LineAlignment alignment { get; set; }
		public LineTextureMode textureMode { get; set; }
		public AnimationCurve widthCurve { get; set; }

		public int positionCount
		{
			get { return positions_.Count; }
			set
			{
				value = Math.Max(0, value);
				while (positions_.Count > value)
				{
					positions_.RemoveAt(positions_.Count - 1);
				}
				while (positions_.Count < value)
				{
					positions_.Add(Vector3.zero);
				}
			}
		}

		public int numPositions { get { return positionCount; } set { positionCount = value; } }

		public void SetVertexCount(int count)
		{
			positionCount = count;
		}

		public void SetPosition(int index, Vector3 position)
		{
			if (index < 0 || index >= positions_.Count)
			{
				throw new IndexOutOfRangeException("LineRenderer.SetPosition index out of bounds.");
			}
			positions_[index] = position;
		}

		public Vector3 GetPosition(int index)
		{
			return positions_[index];
		}

		public void SetPositions(Vector3[] positions)
		{
			for (int i = 0; i < positions.Length && i < positions_.Count; ++i)
			{
				positions_[i] = positions[i];
			}
		}

		public int GetPositions(Vector3[] positions)
		{
			int count = Math.Min(positions.Length, positions_.Count);
			for (int i = 0; i < count; ++i)
			{
				positions[i] = positions_[i];
			}
			return count;
		}

		public void SetWidth(float start, float end)
		{
			startWidth = start;
			endWidth = end;
		}

		public void SetColors(Color start, Color end)
		{
			startColor = start;
			endColor = end;
		}

		public override Bounds bounds
		{
			get
			{
				if (positions_.Count == 0)
				{
					return new Bounds(transform.position, Vector3.zero);
				}
				Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
				Vector3 max = new Vector3(float.MinValue, float.MinValue, float.MinValue);
				for (int i = 0; i < positions_.Count; ++i)
				{
					Vector3 p = useWorldSpace ? positions_[i] : transform.TransformPoint(positions_[i]);
					min = Vector3.Min(min, p);
					max = Vector3.Max(max, p);
				}
				float half = Math.Max(startWidth, endWidth) * widthMultiplier * 0.5f;
				Vector3 pad = new Vector3(half, half, half);
				min -= pad;
				max += pad;
				return new Bounds((min + max) * 0.5f, max - min);
			}
		}
	}

	public enum LightType
	{
		Spot = 0,
		Directional = 1,
		Point = 2,
		Area = 3,
		Rectangle = 3,
		Disc = 4
	}

	public sealed class Light : Behaviour
	{
		public LightType type { get; set; } = LightType.Point;
		public Color color { get; set; } = new Color(1f, 1f, 1f, 1f);
		public float intensity { get; set; } = 1f;
		public float range { get; set; } = 10f;
	}

	public static class Gizmos
	{
		public static Color color { get; set; } = new Color(1f, 1f, 1f, 1f);
		public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;

		/// <summary>
		/// Every draw call here has an empty body, while the engine draws these shapes in the
		/// editor's Scene view.
		/// </summary>
		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawRay(Vector3 from, Vector3 direction) { }
		public static void DrawRay(Ray r) { }
		public static void DrawSphere(Vector3 center, float radius) { }
		public static void DrawWireSphere(Vector3 center, float radius) { }
		public static void DrawCube(Vector3 center, Vector3 size) { }
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
		public static void DrawIcon(Vector3 center, string name) { }
		public static void DrawIcon(Vector3 center, string name, bool allowScaling) { }
	}

	public enum EventType
	{
		MouseDown = 0,
		MouseUp = 1,
		MouseMove = 2,
		MouseDrag = 3,
		KeyDown = 4,
		KeyUp = 5,
		ScrollWheel = 6,
		Repaint = 7,
		Layout = 8,
		DragUpdated = 9,
		DragPerform = 10,
		DragExited = 15,
		Ignore = 11,
		Used = 12,
		ValidateCommand = 13,
		ExecuteCommand = 14,
		ContextClick = 16,
		MouseEnterWindow = 20,
		MouseLeaveWindow = 21
	}

	public enum EventModifiers
	{
		None = 0,
		Shift = 1,
		Control = 2,
		Alt = 4,
		Command = 8,
		Numeric = 16,
		CapsLock = 32,
		FunctionKey = 64
	}

	// IMGUI event; nothing runs an IMGUI pass here, so the current event stays a layout event unless set.
	public sealed class Event
	{
		private static Event current_ = new Event();

		public Event()
		{
			type = EventType.Layout;
		}

		public Event(Event other)
		{
			type = other.type;
			mousePosition = other.mousePosition;
			delta = other.delta;
			button = other.button;
			modifiers = other.modifiers;
			clickCount = other.clickCount;
			character = other.character;
			keyCode = other.keyCode;
			commandName = other.commandName;
		}

		/// <summary>
		/// Setting null gives a fresh layout event, so current is never null here; in the engine it
		/// is null outside OnGUI.
		/// </summary>
		public static Event current { get { return current_; } set { current_ = value ?? new Event(); } }

		public EventType type { get; set; }
		/// <summary>
		/// After Use() this reads Used as well, whereas the engine's rawType keeps the type the
		/// event had before it was used or ignored.
		/// </summary>
		public EventType rawType { get { return type; } }
		public Vector2 mousePosition { get; set; }
		public Vector2 delta { get; set; }
		public int button { get; set; }
		public EventModifiers modifiers { get; set; }
		public int clickCount { get; set; }
		public char character { get; set; }
		public KeyCode keyCode { get; set; }
		public string commandName { get; set; }
		public bool shift { get { return (modifiers & EventModifiers.Shift) != 0; } }
		public bool control { get { return (modifiers & EventModifiers.Control) != 0; } }
		public bool alt { get { return (modifiers & EventModifiers.Alt) != 0; } }
		public bool command { get { return (modifiers & EventModifiers.Command) != 0; } }
		public bool isMouse { get { return type == EventType.MouseDown || type == EventType.MouseUp || type == EventType.MouseMove || type == EventType.MouseDrag; } }
		public bool isKey { get { return type == EventType.KeyDown || type == EventType.KeyUp; } }

		public void Use()
		{
			type = EventType.Used;
		}
	}

	// No GUI groups or windows are open here, so GUI space is screen space.
	public class GUIUtility
	{
		public static int hotControl { get; set; }
		public static int keyboardControl { get; set; }

		public static Vector2 GUIToScreenPoint(Vector2 guiPoint)
		{
			return guiPoint;
		}

		public static Vector2 ScreenToGUIPoint(Vector2 screenPoint)
		{
			return screenPoint;
		}

		public static Rect GUIToScreenRect(Rect guiRect)
		{
			return guiRect;
		}

		public static Rect ScreenToGUIRect(Rect screenRect)
		{
			return screenRect;
		}
	}

	public sealed class GUISkin : ScriptableObject
	{
		public Font font { get; set; }
	}
}
