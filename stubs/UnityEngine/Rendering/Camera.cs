// Stand-in for the Unity engine: cameras with real screen/viewport/world conversions, and the render pass messages (nothing is drawn).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Cameras add themselves to sAll when constructed, and main, allCameras and RenderFrame read
	/// that list, keeping the enabled ones. Screen, viewport and world points convert through
	/// pixelRect, which is rect scaled to the target texture or the screen, and through
	/// HalfHeightAt, which uses orthographicSize or the field of view times depth. RenderFrame
	/// sorts the enabled cameras by depth and has RenderCamera send each one's cull, will-render,
	/// pre/post-render and image messages through SendRenderMessage. SendRenderMessage finds the
	/// method by reflection and caches it. RenderFrame then flips each renderer's isVisible and
	/// sends it a became-visible or became-invisible message.
	/// </summary>
	public enum CameraClearFlags
	{
		Skybox = 1,
		Color = 2,
		SolidColor = 2,
		Depth = 3,
		Nothing = 4
	}

	public enum OpaqueSortMode
	{
		Default = 0,
		FrontToBack = 1,
		NoDistanceSort = 2
	}

	public enum TransparencySortMode
	{
		Default = 0,
		Perspective = 1,
		Orthographic = 2,
		CustomAxis = 3
	}

	public enum DepthTextureMode
	{
		None = 0,
		Depth = 1,
		DepthNormals = 2,
		MotionVectors = 4
	}

	public sealed class Camera : Behaviour
	{
		private static readonly List<Camera> sAll = new List<Camera>();

		private float aspect_ = -1f;
		private Rect rect_ = new Rect(0f, 0f, 1f, 1f);

		public Camera()
		{
			sAll.Add(this);
		}

		public static Camera current { get; private set; }

		// The first enabled camera whose GameObject is tagged "MainCamera".
		public static Camera main
		{
			get
			{
				for (int i = 0; i < sAll.Count; ++i)
				{
					Camera camera = sAll[i];
					if (camera != null && camera.isActiveAndEnabled && camera.CompareTag("MainCamera"))
					{
						return camera;
					}
				}
				return null;
			}
		}

		public static Camera[] allCameras
		{
			get
			{
				List<Camera> result = new List<Camera>();
				for (int i = 0; i < sAll.Count; ++i)
				{
					if (sAll[i] != null && sAll[i].isActiveAndEnabled)
					{
						result.Add(sAll[i]);
					}
				}
				return result.ToArray();
			}
		}

		public static int allCamerasCount { get { return allCameras.Length; } }

		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 5f;
		public float fieldOfView { get; set; } = 60f;
		public float nearClipPlane { get; set; } = 0.3f;
		public float farClipPlane { get; set; } = 1000f;
		public float depth { get; set; }
		public int cullingMask { get; set; } = -1;
		public int eventMask { get; set; } = -1;
		public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0f);
		public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
		public RenderTexture targetTexture { get; set; }
		public int targetDisplay { get; set; }
		public bool useOcclusionCulling { get; set; } = true;
		public bool allowHDR { get; set; }
		public bool allowMSAA { get; set; } = true;
		public bool forceIntoRenderTexture { get; set; }
		public OpaqueSortMode opaqueSortMode { get; set; }
		public TransparencySortMode transparencySortMode { get; set; }
		public Vector3 transparencySortAxis { get; set; } = new Vector3(0f, 0f, 1f);
		public DepthTextureMode depthTextureMode { get; set; }

		public Rect rect
		{
			get { return rect_; }
			set
			{
				float x = Mathf.Clamp01(value.x);
				float y = Mathf.Clamp01(value.y);
				float x_max = Mathf.Clamp01(value.x + value.width);
				float y_max = Mathf.Clamp01(value.y + value.height);
				rect_ = new Rect(x, y, Math.Max(0f, x_max - x), Math.Max(0f, y_max - y));
			}
		}

		private float TargetWidth { get { return targetTexture != null ? targetTexture.width : Screen.width; } }
		private float TargetHeight { get { return targetTexture != null ? targetTexture.height : Screen.height; } }

		public Rect pixelRect
		{
			get
			{
				return new Rect(rect_.x * TargetWidth, rect_.y * TargetHeight, rect_.width * TargetWidth, rect_.height * TargetHeight);
			}
			set
			{
				float w = TargetWidth;
				float h = TargetHeight;
				rect = new Rect(w > 0f ? value.x / w : 0f, h > 0f ? value.y / h : 0f, w > 0f ? value.width / w : 0f, h > 0f ? value.height / h : 0f);
			}
		}

		public int pixelWidth { get { return (int)Math.Round(pixelRect.width); } }
		public int pixelHeight { get { return (int)Math.Round(pixelRect.height); } }
		/// <summary>
		/// Never scaled here; the engine scales these by its dynamic resolution factor, so they can
		/// come out smaller than pixelWidth and pixelHeight.
		/// </summary>
		public int scaledPixelWidth { get { return pixelWidth; } }
		public int scaledPixelHeight { get { return pixelHeight; } }

		public float aspect
		{
			get
			{
				if (aspect_ > 0f)
				{
					return aspect_;
				}
				Rect pixels = pixelRect;
				return pixels.height > 0f ? pixels.width / pixels.height : 1f;
			}
			set { aspect_ = value; }
		}

		public void ResetAspect()
		{
			aspect_ = -1f;
		}

		// Half the view height at distance z in front of the camera.
		private float HalfHeightAt(float z)
		{
			return orthographic ? orthographicSize : (float)Math.Tan(fieldOfView * 0.5f * Math.PI / 180.0) * z;
		}

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float half_height = HalfHeightAt(local.z);
			if (half_height == 0f)
			{
				return new Vector3(0.5f, 0.5f, local.z);
			}
			float half_width = half_height * aspect;
			return new Vector3(local.x / (2f * half_width) + 0.5f, local.y / (2f * half_height) + 0.5f, local.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			float half_height = HalfHeightAt(position.z);
			float half_width = half_height * aspect;
			Vector3 local = new Vector3((position.x - 0.5f) * 2f * half_width, (position.y - 0.5f) * 2f * half_height, position.z);
			return transform.position + transform.rotation * local;
		}

		public Vector3 ViewportToScreenPoint(Vector3 position)
		{
			Rect pixels = pixelRect;
			return new Vector3(pixels.x + position.x * pixels.width, pixels.y + position.y * pixels.height, position.z);
		}

		public Vector3 ScreenToViewportPoint(Vector3 position)
		{
			Rect pixels = pixelRect;
			float x = pixels.width != 0f ? (position.x - pixels.x) / pixels.width : 0f;
			float y = pixels.height != 0f ? (position.y - pixels.y) / pixels.height : 0f;
			return new Vector3(x, y, position.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			return ViewportToScreenPoint(WorldToViewportPoint(position));
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return ViewportToWorldPoint(ScreenToViewportPoint(position));
		}

		public Ray ViewportPointToRay(Vector3 position)
		{
			Vector3 near_point = ViewportToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
			if (orthographic)
			{
				return new Ray(near_point, transform.rotation * new Vector3(0f, 0f, 1f));
			}
			return new Ray(near_point, (near_point - transform.position).normalized);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			return ViewportPointToRay(ScreenToViewportPoint(position));
		}

		/// <summary>
		/// Unlike the engine's Camera.Render, nothing is drawn into targetTexture. Only the
		/// messages of RenderCamera are sent, and current points at this camera while they run.
		/// </summary>
		public void Render()
		{
			RenderCamera(this);
		}

		#region Render pass (stand-in only: sends the render messages, draws nothing)

		private static readonly Dictionary<string, MethodInfo> message_cache_ = new Dictionary<string, MethodInfo>();

		// Calls a message method on the enabled MonoBehaviours of a GameObject (a disabled script gets no render message).
		internal static void SendRenderMessage(GameObject target, string method, object[] args, bool enabledOnly)
		{
			if (target == null)
			{
				return;
			}
			MonoBehaviour[] behaviours = target.GetComponents<MonoBehaviour>();
			for (int i = 0; i < behaviours.Length; ++i)
			{
				MonoBehaviour behaviour = behaviours[i];
				if (behaviour == null || (enabledOnly && !behaviour.isActiveAndEnabled))
				{
					continue;
				}
				Type type = behaviour.GetType();
				string key = type.AssemblyQualifiedName + "|" + method + "|" + args.Length;
				MethodInfo info;
				if (!message_cache_.TryGetValue(key, out info))
				{
					info = null;
					for (Type t = type; t != null && info == null; t = t.BaseType)
					{
						foreach (MethodInfo candidate in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						{
							if (candidate.Name == method && candidate.GetParameters().Length == args.Length)
							{
								info = candidate;
								break;
							}
						}
					}
					message_cache_[key] = info;
				}
				if (info != null)
				{
					try
					{
						info.Invoke(behaviour, args);
					}
					catch (TargetInvocationException e)
					{
						Debug.LogException(e.InnerException ?? e);
					}
				}
			}
		}

		internal bool Sees(Renderer renderer)
		{
			if ((cullingMask & (1 << renderer.gameObject.layer)) == 0)
			{
				return false;
			}
			Bounds b = renderer.bounds;
			Vector3 min = b.min;
			Vector3 max = b.max;
			Vector3 view_min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
			Vector3 view_max = new Vector3(float.MinValue, float.MinValue, float.MinValue);
			for (int i = 0; i < 8; ++i)
			{
				Vector3 corner = new Vector3((i & 1) == 0 ? min.x : max.x, (i & 2) == 0 ? min.y : max.y, (i & 4) == 0 ? min.z : max.z);
				Vector3 v = WorldToViewportPoint(corner);
				view_min = Vector3.Min(view_min, v);
				view_max = Vector3.Max(view_max, v);
			}
			return view_max.x >= 0f && view_min.x <= 1f && view_max.y >= 0f && view_min.y <= 1f
				&& view_max.z >= nearClipPlane && view_min.z <= farClipPlane;
		}

		private static void RenderCamera(Camera camera)
		{
			current = camera;
			GameObject go = camera.gameObject;
			object[] none = new object[0];
			SendRenderMessage(go, "OnPreCull", none, true);
			for (int i = 0; i < Renderer.sAll.Count; ++i)
			{
				Renderer renderer = Renderer.sAll[i];
				if (renderer != null && renderer.enabled && renderer.gameObject.activeInHierarchy && renderer.HasSomethingToDraw && camera.Sees(renderer))
				{
					SendRenderMessage(renderer.gameObject, "OnWillRenderObject", none, true);
				}
			}
			SendRenderMessage(go, "OnPreRender", none, true);
			SendRenderMessage(go, "OnPostRender", none, true);
			// The source handed to OnRenderImage is a fresh temporary texture with nothing drawn
			// in it, where the engine passes the image the camera has just rendered.
			RenderTexture source = RenderTexture.GetTemporary(Math.Max(1, camera.pixelWidth), Math.Max(1, camera.pixelHeight));
			SendRenderMessage(go, "OnRenderImage", new object[] { source, camera.targetTexture }, true);
			RenderTexture.ReleaseTemporary(source);
			current = null;
		}

		// One render of the frame: each enabled camera in depth order gets its messages, then renderers whose
		// visibility changed get OnBecameVisible / OnBecameInvisible. The engine loop calls this after LateUpdate.
		internal static void RenderFrame()
		{
			sAll.RemoveAll(c => c == null);
			Renderer.sAll.RemoveAll(r => r == null);
			Canvas.UpdateRootCanvases();
			List<Camera> cameras = new List<Camera>();
			for (int i = 0; i < sAll.Count; ++i)
			{
				if (sAll[i].isActiveAndEnabled)
				{
					cameras.Add(sAll[i]);
				}
			}
			cameras.Sort((a, b) => a.depth.CompareTo(b.depth));
			for (int i = 0; i < cameras.Count; ++i)
			{
				if (cameras[i] != null && cameras[i].isActiveAndEnabled)
				{
					RenderCamera(cameras[i]);
				}
			}
			Renderer[] renderers = Renderer.sAll.ToArray();
			for (int i = 0; i < renderers.Length; ++i)
			{
				Renderer renderer = renderers[i];
				if (renderer == null)
				{
					continue;
				}
				bool visible = false;
				if (renderer.enabled && renderer.gameObject.activeInHierarchy && renderer.HasSomethingToDraw)
				{
					for (int c = 0; c < cameras.Count && !visible; ++c)
					{
						visible = cameras[c] != null && cameras[c].Sees(renderer);
					}
				}
				if (visible != renderer.isVisible)
				{
					renderer.isVisible = visible;
					SendRenderMessage(renderer.gameObject, visible ? "OnBecameVisible" : "OnBecameInvisible", new object[0], false);
				}
			}
		}

		#endregion
	}
}
