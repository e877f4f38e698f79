// Stand-in for the Unity engine's UI package (UnityEngine.UI): graphics, images, texts, buttons, sliders, layout and scaling components that hold their values and draw nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public static class GraphicRegistry
	{
		internal static readonly HashSet<Graphic> sEnabled = new HashSet<Graphic>();

		/// <summary>
		/// The canvas argument is ignored: this stub keeps one set for all canvases and finds a
		/// canvas's graphics by walking its hierarchy. Unity keeps a separate list for each canvas.
		/// </summary>
		public static void RegisterGraphicForCanvas(Canvas c, Graphic graphic)
		{
			if (graphic != null)
			{
				sEnabled.Add(graphic);
			}
		}

		public static void UnregisterGraphicForCanvas(Canvas c, Graphic graphic)
		{
			sEnabled.Remove(graphic);
		}

		// The enabled graphics drawn by a canvas, in hierarchy (draw) order.
		public static IList<Graphic> GetGraphicsForCanvas(Canvas canvas)
		{
			List<Graphic> result = new List<Graphic>();
			if (canvas == null)
			{
				return result;
			}
			sEnabled.RemoveWhere(g => g == null);
			CollectInOrder(canvas.transform, canvas, result);
			return result;
		}

		internal static void CollectInOrder(Transform t, Canvas canvas, List<Graphic> result)
		{
			if (!t.gameObject.activeInHierarchy)
			{
				return;
			}
			Canvas own = t.GetComponent<Canvas>();
			if (own != null && own != canvas && own.isActiveAndEnabled)
			{
				return;
			}
			Graphic graphic = t.GetComponent<Graphic>();
			if (graphic != null && sEnabled.Contains(graphic))
			{
				result.Add(graphic);
			}
			for (int i = 0; i < t.childCount; ++i)
			{
				CollectInOrder(t.GetChild(i), canvas, result);
			}
		}
	}

	public interface ICanvasElement
	{
		void Rebuild(CanvasUpdate executing);
		Transform transform { get; }
		void LayoutComplete();
		void GraphicUpdateComplete();
		bool IsDestroyed();
	}

	public enum CanvasUpdate
	{
		Prelayout = 0,
		Layout = 1,
		PostLayout = 2,
		PreRender = 3,
		LatePreRender = 4,
		MaxUpdateValue = 5
	}

	[RequireComponent(typeof(RectTransform))]
	public abstract class Graphic : UIBehaviour, ICanvasElement
	{
		private static Material default_graphic_material_;
		private Color color_ = new Color(1f, 1f, 1f, 1f);
		private Coroutine color_tween_;
		private Coroutine alpha_tween_;
		protected Material m_Material;

		public static Material defaultGraphicMaterial
		{
			get
			{
				if (default_graphic_material_ == null)
				{
					default_graphic_material_ = new Material(Shader.Find("UI/Default"));
				}
				return default_graphic_material_;
			}
		}

		public virtual Color color { get { return color_; } set { color_ = value; } }
		public virtual bool raycastTarget { get; set; } = true;
		public virtual Material defaultMaterial { get { return defaultGraphicMaterial; } }
		public virtual Material material { get { return m_Material != null ? m_Material : defaultMaterial; } set { m_Material = value; } }
		public virtual Material materialForRendering { get { return material; } }
		public virtual Texture mainTexture { get { return null; } }

		public RectTransform rectTransform { get { return transform as RectTransform; } }
		public Canvas canvas { get { return GetComponentInParent<Canvas>(); } }

		public CanvasRenderer canvasRenderer
		{
			get
			{
				CanvasRenderer renderer = GetComponent<CanvasRenderer>();
				if (renderer == null)
				{
					renderer = gameObject.AddComponent<CanvasRenderer>();
				}
				return renderer;
			}
		}

		// Draw order under the canvas; -1 when the canvas doesn't draw this graphic.
		public int depth
		{
			get
			{
				Canvas c = canvas;
				if (c == null || !isActiveAndEnabled || !c.isActiveAndEnabled || !c.rootCanvas.enabled)
				{
					return -1;
				}
				return GraphicRegistry.GetGraphicsForCanvas(c).IndexOf(this);
			}
		}

		protected override void OnEnable()
		{
			base.OnEnable();
			GraphicRegistry.RegisterGraphicForCanvas(canvas, this);
		}

		protected override void OnDisable()
		{
			GraphicRegistry.UnregisterGraphicForCanvas(canvas, this);
			base.OnDisable();
		}

		/// <summary>
		/// These are empty in this stub, and the color setter only stores the value. In Unity they
		/// mark the graphic for rebuild with the canvas update registry, and setting a changed
		/// color dirties the vertices.
		/// </summary>
		public virtual void SetAllDirty() { }
		public virtual void SetLayoutDirty() { }
		public virtual void SetVerticesDirty() { }
		public virtual void SetMaterialDirty() { }
		public virtual void Rebuild(CanvasUpdate update) { }
		public virtual void LayoutComplete() { }
		public virtual void GraphicUpdateComplete() { }
		public virtual void SetNativeSize() { }

		/// <summary>
		/// Only canvas groups are checked here. Unity also asks each ICanvasRaycastFilter component
		/// on the way up the hierarchy, such as a mask or the image's alpha hit test, and can
		/// reject the point there.
		/// </summary>
		public virtual bool Raycast(Vector2 sp, Camera eventCamera)
		{
			if (!isActiveAndEnabled)
			{
				return false;
			}
			Transform t = transform;
			while (t != null)
			{
				CanvasGroup group = t.GetComponent<CanvasGroup>();
				if (group != null && group.enabled)
				{
					if (!group.blocksRaycasts)
					{
						return false;
					}
					if (group.ignoreParentGroups)
					{
						break;
					}
				}
				t = t.parent;
			}
			return true;
		}

		public virtual void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha)
		{
			CrossFadeColor(targetColor, duration, ignoreTimeScale, useAlpha, true);
		}

		public virtual void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha, bool useRGB)
		{
			CanvasRenderer renderer = canvasRenderer;
			Color start = renderer.GetColor();
			Color target = new Color(useRGB ? targetColor.r : start.r, useRGB ? targetColor.g : start.g, useRGB ? targetColor.b : start.b, useAlpha ? targetColor.a : start.a);
			if (color_tween_ != null)
			{
				StopCoroutine(color_tween_);
				color_tween_ = null;
			}
			if (duration <= 0f || !isActiveAndEnabled)
			{
				renderer.SetColor(target);
				return;
			}
			color_tween_ = StartCoroutine(Tween(duration, ignoreTimeScale, t => renderer.SetColor(Color.Lerp(start, target, t))));
		}

		// Fades the canvas renderer's alpha (not color) over duration seconds.
		public virtual void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
		{
			CanvasRenderer renderer = canvasRenderer;
			float start = renderer.GetAlpha();
			if (alpha_tween_ != null)
			{
				StopCoroutine(alpha_tween_);
				alpha_tween_ = null;
			}
			if (duration <= 0f || !isActiveAndEnabled)
			{
				renderer.SetAlpha(alpha);
				return;
			}
			alpha_tween_ = StartCoroutine(Tween(duration, ignoreTimeScale, t => renderer.SetAlpha(Mathf.Lerp(start, alpha, t))));
		}

		private static IEnumerator Tween(float duration, bool ignoreTimeScale, Action<float> apply)
		{
			float elapsed = 0f;
			while (elapsed < duration)
			{
				elapsed += ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
				apply(Mathf.Clamp01(elapsed / duration));
				yield return null;
			}
			apply(1f);
		}
	}

	public abstract class MaskableGraphic : Graphic
	{
		public bool maskable { get; set; } = true;
		public bool isMaskingGraphic { get; set; }
	}

	public class Image : MaskableGraphic
	{
		public enum Type
		{
			Simple = 0,
			Sliced = 1,
			Tiled = 2,
			Filled = 3
		}

		public enum FillMethod
		{
			Horizontal = 0,
			Vertical = 1,
			Radial90 = 2,
			Radial180 = 3,
			Radial360 = 4
		}

		private float fill_amount_ = 1f;

		public Sprite sprite { get; set; }
		public Sprite overrideSprite { get { return override_sprite_ != null ? override_sprite_ : sprite; } set { override_sprite_ = value; } }
		private Sprite override_sprite_;
		public Type type { get; set; }
		public bool preserveAspect { get; set; }
		public bool fillCenter { get; set; } = true;
		public FillMethod fillMethod { get; set; } = FillMethod.Radial360;
		public float fillAmount { get { return fill_amount_; } set { fill_amount_ = Mathf.Clamp01(value); } }
		public bool fillClockwise { get; set; } = true;
		public int fillOrigin { get; set; }
		public float alphaHitTestMinimumThreshold { get; set; }
		public bool useSpriteMesh { get; set; }
		public float pixelsPerUnitMultiplier { get; set; } = 1f;

		public float pixelsPerUnit
		{
			get
			{
				float sprite_ppu = overrideSprite != null ? overrideSprite.pixelsPerUnit : 100f;
				Canvas c = canvas;
				float reference_ppu = c != null ? c.referencePixelsPerUnit : 100f;
				return sprite_ppu / reference_ppu;
			}
		}

		public override Texture mainTexture
		{
			get
			{
				if (overrideSprite != null)
				{
					return overrideSprite.texture;
				}
				return material != null ? material.mainTexture : null;
			}
		}

		public bool hasBorder { get { return overrideSprite != null && overrideSprite.border.sqrMagnitude > 0f; } }

		// Sizes the rect to the sprite's pixel size (scaled by pixels per unit), as the engine does for simple and filled images.
		public override void SetNativeSize()
		{
			Sprite active = overrideSprite;
			if (active == null || rectTransform == null)
			{
				return;
			}
			float ppu = pixelsPerUnit;
			rectTransform.anchorMax = rectTransform.anchorMin;
			rectTransform.sizeDelta = new Vector2(active.rect.width / ppu, active.rect.height / ppu);
		}
	}

	public class RawImage : MaskableGraphic
	{
		public Texture texture { get; set; }
		public Rect uvRect { get; set; } = new Rect(0f, 0f, 1f, 1f);
		public override Texture mainTexture { get { return texture; } }

		public override void SetNativeSize()
		{
			if (texture != null && rectTransform != null)
			{
				rectTransform.anchorMax = rectTransform.anchorMin;
				rectTransform.sizeDelta = new Vector2(texture.width * uvRect.width, texture.height * uvRect.height);
			}
		}
	}

	public class Text : MaskableGraphic
	{
		private string text_ = string.Empty;

		public virtual string text { get { return text_; } set { text_ = value ?? string.Empty; } }
		public Font font { get; set; }
		public int fontSize { get; set; } = 14;
		public FontStyle fontStyle { get; set; }
		public TextAnchor alignment { get; set; }
		public bool alignByGeometry { get; set; }
		public bool supportRichText { get; set; } = true;
		public bool resizeTextForBestFit { get; set; }
		public int resizeTextMinSize { get; set; } = 10;
		public int resizeTextMaxSize { get; set; } = 40;
		public float lineSpacing { get; set; } = 1f;
		public HorizontalWrapMode horizontalOverflow { get; set; }
		public VerticalWrapMode verticalOverflow { get; set; }
		public override Texture mainTexture { get { return font != null && font.material != null ? font.material.mainTexture : null; } }
	}

	[Serializable]
	public struct ColorBlock
	{
		public Color normalColor { get; set; }
		public Color highlightedColor { get; set; }
		public Color pressedColor { get; set; }
		public Color selectedColor { get; set; }
		public Color disabledColor { get; set; }
		public float colorMultiplier { get; set; }
		public float fadeDuration { get; set; }

		public static ColorBlock defaultColorBlock
		{
			get
			{
				return new ColorBlock
				{
					normalColor = new Color(1f, 1f, 1f, 1f),
					highlightedColor = new Color(0.96f, 0.96f, 0.96f, 1f),
					pressedColor = new Color(0.78f, 0.78f, 0.78f, 1f),
					selectedColor = new Color(0.96f, 0.96f, 0.96f, 1f),
					disabledColor = new Color(0.78f, 0.78f, 0.78f, 0.5f),
					colorMultiplier = 1f,
					fadeDuration = 0.1f
				};
			}
		}
	}

	[Serializable]
	public struct Navigation
	{
		[Flags]
		public enum Mode
		{
			None = 0,
			Horizontal = 1,
			Vertical = 2,
			Automatic = 3,
			Explicit = 4
		}

		public Mode mode { get; set; }
		public Selectable selectOnUp { get; set; }
		public Selectable selectOnDown { get; set; }
		public Selectable selectOnLeft { get; set; }
		public Selectable selectOnRight { get; set; }

		public static Navigation defaultNavigation { get { return new Navigation { mode = Mode.Automatic }; } }
	}

	public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler, ISelectHandler, IDeselectHandler
	{
		public enum Transition
		{
			None = 0,
			ColorTint = 1,
			SpriteSwap = 2,
			Animation = 3
		}

		protected enum SelectionState
		{
			Normal = 0,
			Highlighted = 1,
			Pressed = 2,
			Selected = 3,
			Disabled = 4
		}

		private bool interactable_ = true;
		private bool is_pointer_inside_;
		private bool is_pointer_down_;
		private bool has_selection_;

		public Navigation navigation { get; set; } = Navigation.defaultNavigation;
		public Transition transition { get; set; } = Transition.ColorTint;
		public ColorBlock colors { get; set; } = ColorBlock.defaultColorBlock;
		public Graphic targetGraphic { get; set; }
		public Image image { get { return targetGraphic as Image; } set { targetGraphic = value; } }
		public Animator animator { get { return GetComponent<Animator>(); } }

		public bool interactable
		{
			get { return interactable_; }
			set
			{
				interactable_ = value;
				if (!value && EventSystem.current != null && EventSystem.current.currentSelectedGameObject == gameObject)
				{
					EventSystem.current.SetSelectedGameObject(null);
				}
				ApplyState(false);
			}
		}

		public virtual bool IsInteractable()
		{
			if (!interactable_)
			{
				return false;
			}
			Transform t = transform;
			while (t != null)
			{
				CanvasGroup group = t.GetComponent<CanvasGroup>();
				if (group != null && group.enabled)
				{
					if (!group.interactable)
					{
						return false;
					}
					if (group.ignoreParentGroups)
					{
						break;
					}
				}
				t = t.parent;
			}
			return true;
		}

		protected SelectionState currentSelectionState
		{
			get
			{
				if (!IsInteractable())
				{
					return SelectionState.Disabled;
				}
				if (is_pointer_down_)
				{
					return SelectionState.Pressed;
				}
				if (has_selection_)
				{
					return SelectionState.Selected;
				}
				if (is_pointer_inside_)
				{
					return SelectionState.Highlighted;
				}
				return SelectionState.Normal;
			}
		}

		/// <summary>
		/// Only the ColorTint transition is handled; SpriteSwap and Animation do nothing here.
		/// Unity swaps the target image's sprite for SpriteSwap and sets the animator trigger for
		/// Animation.
		/// </summary>
		protected virtual void DoStateTransition(SelectionState state, bool instant)
		{
			if (transition != Transition.ColorTint || targetGraphic == null)
			{
				return;
			}
			ColorBlock block = colors;
			Color tint;
			switch (state)
			{
				case SelectionState.Highlighted: tint = block.highlightedColor; break;
				case SelectionState.Pressed: tint = block.pressedColor; break;
				case SelectionState.Selected: tint = block.selectedColor; break;
				case SelectionState.Disabled: tint = block.disabledColor; break;
				default: tint = block.normalColor; break;
			}
			targetGraphic.CrossFadeColor(tint * block.colorMultiplier, instant ? 0f : block.fadeDuration, true, true);
		}

		private void ApplyState(bool instant)
		{
			if (isActiveAndEnabled)
			{
				DoStateTransition(currentSelectionState, instant);
			}
		}

		protected override void Awake()
		{
			base.Awake();
			if (targetGraphic == null)
			{
				targetGraphic = GetComponent<Graphic>();
			}
		}

		protected override void OnEnable()
		{
			base.OnEnable();
			ApplyState(true);
		}

		protected override void OnDisable()
		{
			is_pointer_inside_ = false;
			is_pointer_down_ = false;
			has_selection_ = false;
			base.OnDisable();
		}

		public virtual void Select()
		{
			if (EventSystem.current == null || EventSystem.current.alreadySelecting)
			{
				return;
			}
			EventSystem.current.SetSelectedGameObject(gameObject);
		}

		public virtual void OnPointerDown(PointerEventData eventData)
		{
			if (eventData.button != PointerEventData.InputButton.Left)
			{
				return;
			}
			if (IsInteractable() && navigation.mode != Navigation.Mode.None && EventSystem.current != null)
			{
				EventSystem.current.SetSelectedGameObject(gameObject, eventData);
			}
			is_pointer_down_ = true;
			ApplyState(false);
		}

		public virtual void OnPointerUp(PointerEventData eventData)
		{
			if (eventData.button != PointerEventData.InputButton.Left)
			{
				return;
			}
			is_pointer_down_ = false;
			ApplyState(false);
		}

		public virtual void OnPointerEnter(PointerEventData eventData)
		{
			is_pointer_inside_ = true;
			ApplyState(false);
		}

		public virtual void OnPointerExit(PointerEventData eventData)
		{
			is_pointer_inside_ = false;
			ApplyState(false);
		}

		public virtual void OnSelect(BaseEventData eventData)
		{
			has_selection_ = true;
			ApplyState(false);
		}

		public virtual void OnDeselect(BaseEventData eventData)
		{
			has_selection_ = false;
			ApplyState(false);
		}
	}

	public class Button : Selectable, IPointerClickHandler, ISubmitHandler
	{
		[Serializable]
		public class ButtonClickedEvent : UnityEvent
		{
		}

		public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();

		private void Press()
		{
			if (!IsActive() || !IsInteractable())
			{
				return;
			}
			onClick.Invoke();
		}

		public virtual void OnPointerClick(PointerEventData eventData)
		{
			if (eventData.button != PointerEventData.InputButton.Left)
			{
				return;
			}
			Press();
		}

		/// <summary>
		/// Only the click callback runs in this stub. Unity also shows the pressed state briefly
		/// after a submit and then fades back.
		/// </summary>
		public virtual void OnSubmit(BaseEventData eventData)
		{
			Press();
		}
	}

	public class Slider : Selectable
	{
		public enum Direction
		{
			LeftToRight = 0,
			RightToLeft = 1,
			BottomToTop = 2,
			TopToBottom = 3
		}

		[Serializable]
		public class SliderEvent : UnityEvent<float>
		{
		}

		private float min_value_;
		private float max_value_ = 1f;
		private bool whole_numbers_;
		private float value_;

		public RectTransform fillRect { get; set; }
		public RectTransform handleRect { get; set; }
		public Direction direction { get; set; }
		public SliderEvent onValueChanged { get; set; } = new SliderEvent();

		public float minValue { get { return min_value_; } set { min_value_ = value; Set(value_, true); } }
		public float maxValue { get { return max_value_; } set { max_value_ = value; Set(value_, true); } }
		public bool wholeNumbers { get { return whole_numbers_; } set { whole_numbers_ = value; Set(value_, true); } }

		public virtual float value { get { return whole_numbers_ ? Mathf.Round(value_) : value_; } set { Set(value, true); } }

		public float normalizedValue
		{
			get { return Mathf.Approximately(min_value_, max_value_) ? 0f : Mathf.InverseLerp(min_value_, max_value_, value); }
			set { this.value = Mathf.Lerp(min_value_, max_value_, value); }
		}

		public virtual void SetValueWithoutNotify(float input)
		{
			Set(input, false);
		}

		/// <summary>
		/// Only the stored value changes in this stub: fillRect and handleRect are never moved.
		/// Unity updates their anchors to match the value.
		/// </summary>
		protected virtual void Set(float input, bool sendCallback)
		{
			float clamped = Mathf.Clamp(input, Math.Min(min_value_, max_value_), Math.Max(min_value_, max_value_));
			if (whole_numbers_)
			{
				clamped = Mathf.Round(clamped);
			}
			if (value_ == clamped)
			{
				return;
			}
			value_ = clamped;
			if (sendCallback)
			{
				onValueChanged.Invoke(clamped);
			}
		}
	}

	public abstract class LayoutGroup : UIBehaviour
	{
		public RectOffset padding { get; set; } = new RectOffset();
		public TextAnchor childAlignment { get; set; }
		protected RectTransform rectTransform { get { return transform as RectTransform; } }
	}

	/// <summary>
	/// Settings are stored only; unlike Unity's layout groups, no child is ever placed or sized.
	/// </summary>
	public class GridLayoutGroup : LayoutGroup
	{
		public enum Corner { UpperLeft = 0, UpperRight = 1, LowerLeft = 2, LowerRight = 3 }
		public enum Axis { Horizontal = 0, Vertical = 1 }
		public enum Constraint { Flexible = 0, FixedColumnCount = 1, FixedRowCount = 2 }

		private int constraint_count_ = 2;

		public Corner startCorner { get; set; }
		public Axis startAxis { get; set; }
		public Vector2 cellSize { get; set; } = new Vector2(100f, 100f);
		public Vector2 spacing { get; set; }
		public Constraint constraint { get; set; }
		public int constraintCount { get { return constraint_count_; } set { constraint_count_ = Math.Max(1, value); } }
	}

	public class CanvasScaler : UIBehaviour
	{
		public enum ScaleMode { ConstantPixelSize = 0, ScaleWithScreenSize = 1, ConstantPhysicalSize = 2 }
		public enum ScreenMatchMode { MatchWidthOrHeight = 0, Expand = 1, Shrink = 2 }
		public enum Unit { Centimeters = 0, Millimeters = 1, Inches = 2, Points = 3, Picas = 4 }

		private float match_width_or_height_;

		public ScaleMode uiScaleMode { get; set; }
		public float referencePixelsPerUnit { get; set; } = 100f;
		public float scaleFactor { get; set; } = 1f;
		public Vector2 referenceResolution { get; set; } = new Vector2(800f, 600f);
		public ScreenMatchMode screenMatchMode { get; set; }
		public float matchWidthOrHeight { get { return match_width_or_height_; } set { match_width_or_height_ = Mathf.Clamp01(value); } }
		public Unit physicalUnit { get; set; } = Unit.Points;
		public float fallbackScreenDPI { get; set; } = 96f;
		public float defaultSpriteDPI { get; set; } = 96f;
		public float dynamicPixelsPerUnit { get; set; } = 1f;

		// Sets the canvas scale factor for the screen size, as the engine does each frame.
		protected virtual void Update()
		{
			Canvas canvas = GetComponent<Canvas>();
			if (canvas == null || !canvas.isRootCanvas || canvas.renderMode == RenderMode.WorldSpace)
			{
				return;
			}
			// ConstantPhysicalSize falls back to scaleFactor here. Unity derives that factor from
			// the screen DPI (or fallbackScreenDPI) and physicalUnit. World-space canvases are
			// skipped by the early return above, where Unity applies dynamicPixelsPerUnit.
			float factor = scaleFactor;
			if (uiScaleMode == ScaleMode.ScaleWithScreenSize && referenceResolution.x > 0f && referenceResolution.y > 0f)
			{
				float width_ratio = Screen.width / referenceResolution.x;
				float height_ratio = Screen.height / referenceResolution.y;
				switch (screenMatchMode)
				{
					case ScreenMatchMode.Expand:
						factor = Math.Min(width_ratio, height_ratio);
						break;
					case ScreenMatchMode.Shrink:
						factor = Math.Max(width_ratio, height_ratio);
						break;
					default:
						float log_width = (float)Math.Log(width_ratio, 2);
						float log_height = (float)Math.Log(height_ratio, 2);
						factor = (float)Math.Pow(2, Mathf.Lerp(log_width, log_height, match_width_or_height_));
						break;
				}
			}
			canvas.scaleFactor = factor;
			canvas.referencePixelsPerUnit = referencePixelsPerUnit;
		}
	}

	[RequireComponent(typeof(Canvas))]
	public class GraphicRaycaster : BaseRaycaster
	{
		public enum BlockingObjects { None = 0, TwoD = 1, ThreeD = 2, All = 3 }

		public bool ignoreReversedGraphics { get; set; } = true;
		public BlockingObjects blockingObjects { get; set; }

		private Canvas Canvas { get { return GetComponent<Canvas>(); } }

		public override int sortOrderPriority
		{
			get { return Canvas != null && Canvas.renderMode == RenderMode.ScreenSpaceOverlay ? Canvas.sortingOrder : base.sortOrderPriority; }
		}

		public override int renderOrderPriority
		{
			get { return Canvas != null && Canvas.renderMode == RenderMode.ScreenSpaceOverlay ? Canvas.rootCanvas.renderOrder : base.renderOrderPriority; }
		}

		public override Camera eventCamera
		{
			get
			{
				Canvas c = Canvas;
				if (c == null || c.renderMode == RenderMode.ScreenSpaceOverlay || (c.renderMode == RenderMode.ScreenSpaceCamera && c.worldCamera == null))
				{
					return null;
				}
				return c.worldCamera != null ? c.worldCamera : Camera.main;
			}
		}

		// Graphics under the pointer, top-most first.
		public override void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList)
		{
			// blockingObjects is stored but never used in this stub. Unity casts 2D or 3D physics
			// rays as it selects and drops graphics that lie behind the nearest blocking object.
			Canvas c = Canvas;
			if (c == null)
			{
				return;
			}
			Camera cam = eventCamera;
			IList<Graphic> graphics = GraphicRegistry.GetGraphicsForCanvas(c);
			List<KeyValuePair<Graphic, int>> hits = new List<KeyValuePair<Graphic, int>>();
			for (int i = 0; i < graphics.Count; ++i)
			{
				Graphic graphic = graphics[i];
				if (graphic.depth == -1 || !graphic.raycastTarget || graphic.canvasRenderer.cull)
				{
					continue;
				}
				if (!RectTransformUtility.RectangleContainsScreenPoint(graphic.rectTransform, eventData.position, cam))
				{
					continue;
				}
				if (graphic.Raycast(eventData.position, cam))
				{
					hits.Add(new KeyValuePair<Graphic, int>(graphic, i));
				}
			}
			hits.Sort((a, b) => b.Value.CompareTo(a.Value));
			for (int i = 0; i < hits.Count; ++i)
			{
				GameObject go = hits[i].Key.gameObject;
				if (ignoreReversedGraphics)
				{
					Vector3 forward = cam != null ? cam.transform.rotation * Vector3.forward : Vector3.forward;
					if (Vector3.Dot(forward, go.transform.rotation * Vector3.forward) <= 0f)
					{
						continue;
					}
				}
				float distance = 0f;
				if (cam != null && c.renderMode != RenderMode.ScreenSpaceOverlay)
				{
					Ray ray = cam.ScreenPointToRay(eventData.position);
					Vector3 normal = go.transform.forward;
					distance = Vector3.Dot(normal, go.transform.position - ray.origin) / Vector3.Dot(normal, ray.direction);
					if (distance < 0f)
					{
						continue;
					}
				}
				resultAppendList.Add(new RaycastResult
				{
					gameObject = go,
					module = this,
					distance = distance,
					screenPosition = eventData.position,
					index = resultAppendList.Count,
					depth = hits[i].Value,
					sortingLayer = c.sortingLayerID,
					sortingOrder = c.sortingOrder
				});
			}
		}
	}
}
