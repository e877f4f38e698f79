// Stand-in for the Unity engine: canvases, canvas renderers and rect transforms (real rect/anchor math), drawing nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum RenderMode
	{
		ScreenSpaceOverlay = 0,
		ScreenSpaceCamera = 1,
		WorldSpace = 2
	}

	public enum AdditionalCanvasShaderChannels
	{
		None = 0,
		TexCoord1 = 1,
		TexCoord2 = 2,
		TexCoord3 = 4,
		Normal = 8,
		Tangent = 16
	}

	[RequireComponent(typeof(RectTransform))]
	public sealed class Canvas : Behaviour
	{
		private static readonly List<Canvas> sAll = new List<Canvas>();
		private int sorting_layer_id_;
		private float scale_factor_ = 1f;

		public Canvas()
		{
			sAll.Add(this);
		}

		public RenderMode renderMode { get; set; }
		public Camera worldCamera { get; set; }
		public float planeDistance { get; set; } = 100f;
		public bool overrideSorting { get; set; }
		public bool pixelPerfect { get; set; }
		public bool overridePixelPerfect { get; set; }
		public float referencePixelsPerUnit { get; set; } = 100f;
		public int targetDisplay { get; set; }
		public float normalizedSortingGridSize { get; set; } = 0.1f;
		public AdditionalCanvasShaderChannels additionalShaderChannels { get; set; }
		public int sortingOrder { get; set; }
		public int sortingLayerID { get { return sorting_layer_id_; } set { sorting_layer_id_ = value; } }
		public string sortingLayerName { get { return SortingLayer.IDToName(sorting_layer_id_); } set { sorting_layer_id_ = SortingLayer.NameToID(value); } }
		/// <summary>
		/// This stub returns the sorting layer ID here. Unity returns the layer's cached sorting
		/// value, which can differ from its ID.
		/// </summary>
		public int cachedSortingLayerValue { get { return sorting_layer_id_; } }

		public float scaleFactor
		{
			get { return isRootCanvas ? scale_factor_ : rootCanvas.scaleFactor; }
			set { scale_factor_ = Math.Max(0.0001f, value); }
		}

		public bool isRootCanvas
		{
			get
			{
				Transform parent = transform.parent;
				return parent == null || parent.GetComponentInParent<Canvas>() == null;
			}
		}

		public Canvas rootCanvas
		{
			get
			{
				Canvas root = this;
				Transform t = transform.parent;
				while (t != null)
				{
					Canvas c = t.GetComponent<Canvas>();
					if (c != null)
					{
						root = c;
					}
					t = t.parent;
				}
				return root;
			}
		}

		// Order in which the enabled root canvases draw: by sorting layer, then sorting order.
		public int renderOrder
		{
			get
			{
				List<Canvas> roots = new List<Canvas>();
				for (int i = 0; i < sAll.Count; ++i)
				{
					Canvas c = sAll[i];
					if (c != null && c.isActiveAndEnabled && c.isRootCanvas)
					{
						roots.Add(c);
					}
				}
				roots.Sort((a, b) => a.sortingLayerID != b.sortingLayerID ? a.sortingLayerID.CompareTo(b.sortingLayerID) : a.sortingOrder.CompareTo(b.sortingOrder));
				return roots.IndexOf(rootCanvas);
			}
		}

		public Rect pixelRect
		{
			get
			{
				if (renderMode == RenderMode.ScreenSpaceCamera && worldCamera != null)
				{
					return worldCamera.pixelRect;
				}
				return new Rect(0f, 0f, Screen.width, Screen.height);
			}
		}

		public static void ForceUpdateCanvases()
		{
			UpdateRootCanvases();
		}

		// The engine places and sizes a screen-space root canvas: over the screen for overlay, at planeDistance in front of its camera otherwise.
		internal void UpdateRootRect()
		{
			RectTransform rt = transform as RectTransform;
			if (rt == null || !isRootCanvas || renderMode == RenderMode.WorldSpace)
			{
				return;
			}
			Camera cam = renderMode == RenderMode.ScreenSpaceCamera ? worldCamera : null;
			Rect pixels = cam != null ? cam.pixelRect : new Rect(0f, 0f, Screen.width, Screen.height);
			float factor = scale_factor_;
			rt.anchorMin = Vector2.zero;
			rt.anchorMax = Vector2.zero;
			rt.pivot = new Vector2(0.5f, 0.5f);
			rt.sizeDelta = new Vector2(pixels.width / factor, pixels.height / factor);
			if (cam == null)
			{
				rt.rotation = Quaternion.identity;
				rt.localScale = new Vector3(factor, factor, factor);
				rt.position = new Vector3(pixels.x + pixels.width * 0.5f, pixels.y + pixels.height * 0.5f, 0f);
				return;
			}
			float world_height = cam.orthographic ? cam.orthographicSize * 2f : 2f * planeDistance * (float)Math.Tan(cam.fieldOfView * 0.5f * Math.PI / 180.0);
			float scale = pixels.height > 0f ? world_height / pixels.height * factor : 1f;
			rt.rotation = cam.transform.rotation;
			rt.localScale = new Vector3(scale, scale, scale);
			rt.position = cam.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, planeDistance));
		}

		internal static void UpdateRootCanvases()
		{
			sAll.RemoveAll(c => c == null);
			for (int i = 0; i < sAll.Count; ++i)
			{
				if (sAll[i].isActiveAndEnabled)
				{
					sAll[i].UpdateRootRect();
				}
			}
		}

		public static Material GetDefaultCanvasMaterial()
		{
			return UI.Graphic.defaultGraphicMaterial;
		}

	}

	public sealed class CanvasRenderer : Component
	{
		private Color color_ = new Color(1f, 1f, 1f, 1f);

		public bool cull { get; set; }
		public bool hasPopInstruction { get; set; }
		public int absoluteDepth { get; internal set; } = -1;
		public int materialCount { get; set; }
		public bool cullTransparentMesh { get; set; }

		public void SetColor(Color color)
		{
			color_ = color;
		}

		public Color GetColor()
		{
			return color_;
		}

		public void SetAlpha(float alpha)
		{
			color_.a = alpha;
		}

		public float GetAlpha()
		{
			return color_.a;
		}

		public float GetInheritedAlpha()
		{
			float alpha = color_.a;
			Transform t = transform.parent;
			while (t != null)
			{
				CanvasGroup group = t.GetComponent<CanvasGroup>();
				if (group != null && group.enabled)
				{
					alpha *= group.alpha;
					if (group.ignoreParentGroups)
					{
						break;
					}
				}
				t = t.parent;
			}
			return alpha;
		}

		/// <summary>
		/// The body is empty in this stub. Unity clears the renderer's cached vertices.
		/// </summary>
		public void Clear()
		{
		}

		/// <summary>
		/// The body is empty and both arguments are ignored. Unity sets the material at the given
		/// index for drawing.
		/// </summary>
		public void SetMaterial(Material material, int index)
		{
		}

		/// <summary>
		/// The body is empty and the texture is ignored. Unity sets the texture the renderer draws
		/// with.
		/// </summary>
		public void SetTexture(Texture texture)
		{
		}
	}

	public sealed class CanvasGroup : Behaviour
	{
		public float alpha { get; set; } = 1f;
		public bool interactable { get; set; } = true;
		public bool blocksRaycasts { get; set; } = true;
		public bool ignoreParentGroups { get; set; }
	}

	public sealed class RectTransform : Transform
	{
		public enum Edge
		{
			Left = 0,
			Right = 1,
			Top = 2,
			Bottom = 3
		}

		public enum Axis
		{
			Horizontal = 0,
			Vertical = 1
		}

		private Vector2 anchor_min_ = new Vector2(0.5f, 0.5f);
		private Vector2 anchor_max_ = new Vector2(0.5f, 0.5f);
		private Vector2 size_delta_ = new Vector2(100f, 100f);
		private Vector2 pivot_ = new Vector2(0.5f, 0.5f);

		private static Vector2 Scale(Vector2 a, Vector2 b)
		{
			return new Vector2(a.x * b.x, a.y * b.y);
		}

		private Rect ParentRect
		{
			get
			{
				RectTransform parent_rect = parent as RectTransform;
				return parent_rect != null ? parent_rect.rect : new Rect(0f, 0f, 0f, 0f);
			}
		}

		// Where anchoredPosition is measured from, in the parent's local space.
		private Vector2 AnchorReference
		{
			get
			{
				Rect p = ParentRect;
				Vector2 anchor = new Vector2(anchor_min_.x + (anchor_max_.x - anchor_min_.x) * pivot_.x, anchor_min_.y + (anchor_max_.y - anchor_min_.y) * pivot_.y);
				return new Vector2(p.x + p.width * anchor.x, p.y + p.height * anchor.y);
			}
		}

		public Vector2 anchoredPosition
		{
			get
			{
				Vector3 local = localPosition;
				Vector2 reference = AnchorReference;
				return new Vector2(local.x - reference.x, local.y - reference.y);
			}
			set
			{
				Vector2 reference = AnchorReference;
				localPosition = new Vector3(reference.x + value.x, reference.y + value.y, localPosition.z);
			}
		}

		public Vector3 anchoredPosition3D
		{
			get
			{
				Vector2 a = anchoredPosition;
				return new Vector3(a.x, a.y, localPosition.z);
			}
			set
			{
				Vector2 reference = AnchorReference;
				localPosition = new Vector3(reference.x + value.x, reference.y + value.y, value.z);
			}
		}

		// Changes the rect while keeping this and the descendants' anchored positions, as the engine does.
		private void ChangeRect(Action change)
		{
			List<KeyValuePair<RectTransform, Vector2>> saved = new List<KeyValuePair<RectTransform, Vector2>>();
			saved.Add(new KeyValuePair<RectTransform, Vector2>(this, anchoredPosition));
			CollectDescendants(this, saved);
			change();
			for (int i = 0; i < saved.Count; ++i)
			{
				saved[i].Key.anchoredPosition = saved[i].Value;
			}
		}

		private static void CollectDescendants(Transform t, List<KeyValuePair<RectTransform, Vector2>> saved)
		{
			for (int i = 0; i < t.childCount; ++i)
			{
				Transform child = t.GetChild(i);
				RectTransform rect_child = child as RectTransform;
				if (rect_child != null)
				{
					saved.Add(new KeyValuePair<RectTransform, Vector2>(rect_child, rect_child.anchoredPosition));
				}
				CollectDescendants(child, saved);
			}
		}

		public Vector2 anchorMin { get { return anchor_min_; } set { ChangeRect(() => anchor_min_ = value); } }
		public Vector2 anchorMax { get { return anchor_max_; } set { ChangeRect(() => anchor_max_ = value); } }
		public Vector2 sizeDelta { get { return size_delta_; } set { ChangeRect(() => size_delta_ = value); } }
		public Vector2 pivot { get { return pivot_; } set { ChangeRect(() => pivot_ = value); } }

		public Rect rect
		{
			get
			{
				Rect p = ParentRect;
				Vector2 size = new Vector2(p.width * (anchor_max_.x - anchor_min_.x) + size_delta_.x, p.height * (anchor_max_.y - anchor_min_.y) + size_delta_.y);
				return new Rect(-pivot_.x * size.x, -pivot_.y * size.y, size.x, size.y);
			}
		}

		public Vector2 offsetMin
		{
			get { return anchoredPosition - Scale(size_delta_, pivot_); }
			set
			{
				Vector2 offset = value - (anchoredPosition - Scale(size_delta_, pivot_));
				Vector2 position = anchoredPosition + Scale(offset, Vector2.one - pivot_);
				ChangeRect(() => size_delta_ -= offset);
				anchoredPosition = position;
			}
		}

		public Vector2 offsetMax
		{
			get { return anchoredPosition + Scale(size_delta_, Vector2.one - pivot_); }
			set
			{
				Vector2 offset = value - (anchoredPosition + Scale(size_delta_, Vector2.one - pivot_));
				Vector2 position = anchoredPosition + Scale(offset, pivot_);
				ChangeRect(() => size_delta_ += offset);
				anchoredPosition = position;
			}
		}

		public void SetSizeWithCurrentAnchors(Axis axis, float size)
		{
			Rect p = ParentRect;
			Vector2 delta = size_delta_;
			if (axis == Axis.Horizontal)
			{
				delta.x = size - p.width * (anchor_max_.x - anchor_min_.x);
			}
			else
			{
				delta.y = size - p.height * (anchor_max_.y - anchor_min_.y);
			}
			sizeDelta = delta;
		}

		public void SetInsetAndSizeFromParentEdge(Edge edge, float inset, float size)
		{
			int axis = edge == Edge.Top || edge == Edge.Bottom ? 1 : 0;
			bool from_max = edge == Edge.Top || edge == Edge.Right;
			float anchor = from_max ? 1f : 0f;
			Vector2 min = anchor_min_;
			Vector2 max = anchor_max_;
			Vector2 delta = size_delta_;
			Vector2 position = anchoredPosition;
			if (axis == 0)
			{
				min.x = anchor;
				max.x = anchor;
				delta.x = size;
				position.x = from_max ? -inset - size * (1f - pivot_.x) : inset + size * pivot_.x;
			}
			else
			{
				min.y = anchor;
				max.y = anchor;
				delta.y = size;
				position.y = from_max ? -inset - size * (1f - pivot_.y) : inset + size * pivot_.y;
			}
			ChangeRect(() =>
			{
				anchor_min_ = min;
				anchor_max_ = max;
				size_delta_ = delta;
			});
			anchoredPosition = position;
		}

		public void GetLocalCorners(Vector3[] fourCornersArray)
		{
			if (fourCornersArray == null || fourCornersArray.Length < 4)
			{
				Debug.LogError("Calling GetLocalCorners with an array that is null or has less than 4 elements.");
				return;
			}
			Rect r = rect;
			fourCornersArray[0] = new Vector3(r.x, r.y, 0f);
			fourCornersArray[1] = new Vector3(r.x, r.y + r.height, 0f);
			fourCornersArray[2] = new Vector3(r.x + r.width, r.y + r.height, 0f);
			fourCornersArray[3] = new Vector3(r.x + r.width, r.y, 0f);
		}

		public void GetWorldCorners(Vector3[] fourCornersArray)
		{
			GetLocalCorners(fourCornersArray);
			if (fourCornersArray == null || fourCornersArray.Length < 4)
			{
				return;
			}
			for (int i = 0; i < 4; ++i)
			{
				fourCornersArray[i] = TransformPoint(fourCornersArray[i]);
			}
		}

		/// <summary>
		/// The body is empty in this stub; here the rect is worked out from the anchors whenever it
		/// is read. Unity forces the rect transform to recompute its cached data.
		/// </summary>
		public void ForceUpdateRectTransforms()
		{
		}
	}

	public static class RectTransformUtility
	{
		// The point where the screen ray meets the rect's plane, in world space.
		public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
		{
			worldPoint = Vector3.zero;
			Ray ray = ScreenPointToRay(cam, screenPoint);
			Vector3 normal = rect.rotation * new Vector3(0f, 0f, -1f);
			float facing = Vector3.Dot(normal, ray.direction);
			if (Math.Abs(facing) < 1e-6f)
			{
				return false;
			}
			float distance = Vector3.Dot(normal, rect.position - ray.origin) / facing;
			if (distance < 0f)
			{
				return false;
			}
			worldPoint = ray.origin + ray.direction * distance;
			return true;
		}

		public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
		{
			localPoint = Vector2.zero;
			Vector3 world;
			if (!ScreenPointToWorldPointInRectangle(rect, screenPoint, cam, out world))
			{
				return false;
			}
			Vector3 local = rect.InverseTransformPoint(world);
			localPoint = new Vector2(local.x, local.y);
			return true;
		}

		public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint)
		{
			return RectangleContainsScreenPoint(rect, screenPoint, null);
		}

		public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
		{
			Vector2 local;
			return ScreenPointToLocalPointInRectangle(rect, screenPoint, cam, out local) && rect.rect.Contains(local);
		}

		public static Ray ScreenPointToRay(Camera cam, Vector2 screenPos)
		{
			if (cam != null)
			{
				return cam.ScreenPointToRay(screenPos);
			}
			return new Ray(new Vector3(screenPos.x, screenPos.y, -100f), new Vector3(0f, 0f, 1f));
		}

		public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint)
		{
			if (cam == null)
			{
				return new Vector2(worldPoint.x, worldPoint.y);
			}
			Vector3 screen = cam.WorldToScreenPoint(worldPoint);
			return new Vector2(screen.x, screen.y);
		}
	}

	public enum TextAnchor
	{
		UpperLeft = 0,
		UpperCenter = 1,
		UpperRight = 2,
		MiddleLeft = 3,
		MiddleCenter = 4,
		MiddleRight = 5,
		LowerLeft = 6,
		LowerCenter = 7,
		LowerRight = 8
	}

	public enum FontStyle
	{
		Normal = 0,
		Bold = 1,
		Italic = 2,
		BoldAndItalic = 3
	}

	public enum HorizontalWrapMode
	{
		Wrap = 0,
		Overflow = 1
	}

	public enum VerticalWrapMode
	{
		Truncate = 0,
		Overflow = 1
	}

	public class RectOffset
	{
		public RectOffset()
		{
		}

		public RectOffset(int left, int right, int top, int bottom)
		{
			this.left = left;
			this.right = right;
			this.top = top;
			this.bottom = bottom;
		}

		public int left { get; set; }
		public int right { get; set; }
		public int top { get; set; }
		public int bottom { get; set; }
		public int horizontal { get { return left + right; } }
		public int vertical { get { return top + bottom; } }
	}
}
