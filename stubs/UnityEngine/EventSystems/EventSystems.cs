// Stand-in for the Unity engine's UI event system: event data, raycasters, handler interfaces, event dispatch, a mouse input module and
// the event trigger (its pointer click entries).
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.EventSystems
{
	public interface IEventSystemHandler
	{
	}

	public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
	public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
	public interface ISelectHandler : IEventSystemHandler { void OnSelect(BaseEventData eventData); }
	public interface IDeselectHandler : IEventSystemHandler { void OnDeselect(BaseEventData eventData); }
	public interface ISubmitHandler : IEventSystemHandler { void OnSubmit(BaseEventData eventData); }
	public interface ICancelHandler : IEventSystemHandler { void OnCancel(BaseEventData eventData); }
	public interface IUpdateSelectedHandler : IEventSystemHandler { void OnUpdateSelected(BaseEventData eventData); }

	public abstract class UIBehaviour : MonoBehaviour
	{
		protected virtual void Awake() { }
		protected virtual void OnEnable() { }
		protected virtual void Start() { }
		protected virtual void OnDisable() { }
		protected virtual void OnDestroy() { }

		public virtual bool IsActive()
		{
			return isActiveAndEnabled;
		}

		public bool IsDestroyed()
		{
			return this == null;
		}
	}

	public abstract class AbstractEventData
	{
		protected bool m_Used;

		public virtual bool used { get { return m_Used; } }

		public virtual void Reset()
		{
			m_Used = false;
		}

		public virtual void Use()
		{
			m_Used = true;
		}
	}

	public class BaseEventData : AbstractEventData
	{
		private readonly EventSystem event_system_;

		public BaseEventData(EventSystem eventSystem)
		{
			event_system_ = eventSystem;
		}

		public BaseInputModule currentInputModule { get { return event_system_ != null ? event_system_.currentInputModule : null; } }

		public GameObject selectedObject
		{
			get { return event_system_ != null ? event_system_.currentSelectedGameObject : null; }
			set
			{
				if (event_system_ != null)
				{
					event_system_.SetSelectedGameObject(value, this);
				}
			}
		}
	}

	public class PointerEventData : BaseEventData
	{
		public enum InputButton
		{
			Left = 0,
			Right = 1,
			Middle = 2
		}

		public enum FramePressState
		{
			Pressed = 0,
			Released = 1,
			PressedAndReleased = 2,
			NotChanged = 3
		}

		public PointerEventData(EventSystem eventSystem) : base(eventSystem)
		{
			eligibleForClick = false;
			pointerId = -1;
			clickCount = 0;
			// useDragThreshold stays false here, while Unity's constructor sets it to true.
			clickTime = 0f;
		}

		public List<GameObject> hovered = new List<GameObject>();

		public GameObject pointerEnter { get; set; }
		public GameObject lastPress { get; private set; }
		public GameObject rawPointerPress { get; set; }
		public GameObject pointerDrag { get; set; }
		public RaycastResult pointerCurrentRaycast { get; set; }
		public RaycastResult pointerPressRaycast { get; set; }
		public bool eligibleForClick { get; set; }
		public int pointerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 delta { get; set; }
		public Vector2 pressPosition { get; set; }
		public float clickTime { get; set; }
		public int clickCount { get; set; }
		public Vector2 scrollDelta { get; set; }
		public bool useDragThreshold { get; set; }
		public bool dragging { get; set; }
		public InputButton button { get; set; }
		public Camera enterEventCamera { get { return pointerCurrentRaycast.module != null ? pointerCurrentRaycast.module.eventCamera : null; } }
		public Camera pressEventCamera { get { return pointerPressRaycast.module != null ? pointerPressRaycast.module.eventCamera : null; } }

		private GameObject pointer_press_;

		public GameObject pointerPress
		{
			get { return pointer_press_; }
			set
			{
				if (pointer_press_ == value)
				{
					return;
				}
				lastPress = pointer_press_;
				pointer_press_ = value;
			}
		}

		public bool IsPointerMoving()
		{
			return delta.sqrMagnitude > 0f;
		}

		public bool IsScrolling()
		{
			return scrollDelta.sqrMagnitude > 0f;
		}
	}

	public struct RaycastResult
	{
		private GameObject game_object_;

		public GameObject gameObject { get { return game_object_; } set { game_object_ = value; } }
		public BaseRaycaster module;
		public float distance;
		public float index;
		public int depth;
		public int sortingLayer;
		public int sortingOrder;
		public Vector3 worldPosition;
		public Vector3 worldNormal;
		public Vector2 screenPosition;

		public bool isValid { get { return module != null && gameObject != null; } }

		public void Clear()
		{
			game_object_ = null;
			module = null;
			distance = 0f;
			index = 0f;
			depth = 0;
			sortingLayer = 0;
			sortingOrder = 0;
			worldNormal = Vector3.up;
			worldPosition = Vector3.zero;
			screenPosition = Vector2.zero;
		}

		public override string ToString()
		{
			return isValid ? "Name: " + gameObject.name + "\nmodule: " + module + "\ndistance: " + distance + "\ndepth: " + depth : string.Empty;
		}
	}

	public abstract class BaseRaycaster : UIBehaviour
	{
		internal static readonly List<BaseRaycaster> sActive = new List<BaseRaycaster>();

		public abstract void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList);
		public abstract Camera eventCamera { get; }

		public virtual int sortOrderPriority { get { return int.MinValue; } }
		public virtual int renderOrderPriority { get { return int.MinValue; } }

		public BaseRaycaster rootRaycaster
		{
			get
			{
				BaseRaycaster root = this;
				Transform t = transform.parent;
				while (t != null)
				{
					BaseRaycaster r = t.GetComponent<BaseRaycaster>();
					if (r != null)
					{
						root = r;
					}
					t = t.parent;
				}
				return root;
			}
		}

		protected override void OnEnable()
		{
			base.OnEnable();
			if (!sActive.Contains(this))
			{
				sActive.Add(this);
			}
		}

		protected override void OnDisable()
		{
			sActive.Remove(this);
			base.OnDisable();
		}

		public override string ToString()
		{
			return "Name: " + gameObject.name + "\neventCamera: " + eventCamera + "\nsortOrderPriority: " + sortOrderPriority + "\nrenderOrderPriority: " + renderOrderPriority;
		}
	}

	public static class ExecuteEvents
	{
		public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);

		public static EventFunction<IPointerEnterHandler> pointerEnterHandler { get { return (h, e) => h.OnPointerEnter((PointerEventData)e); } }
		public static EventFunction<IPointerExitHandler> pointerExitHandler { get { return (h, e) => h.OnPointerExit((PointerEventData)e); } }
		public static EventFunction<IPointerDownHandler> pointerDownHandler { get { return (h, e) => h.OnPointerDown((PointerEventData)e); } }
		public static EventFunction<IPointerUpHandler> pointerUpHandler { get { return (h, e) => h.OnPointerUp((PointerEventData)e); } }
		public static EventFunction<IPointerClickHandler> pointerClickHandler { get { return (h, e) => h.OnPointerClick((PointerEventData)e); } }
		public static EventFunction<ISelectHandler> selectHandler { get { return (h, e) => h.OnSelect(e); } }
		public static EventFunction<IDeselectHandler> deselectHandler { get { return (h, e) => h.OnDeselect(e); } }
		public static EventFunction<ISubmitHandler> submitHandler { get { return (h, e) => h.OnSubmit(e); } }
		public static EventFunction<ICancelHandler> cancelHandler { get { return (h, e) => h.OnCancel(e); } }
		public static EventFunction<IUpdateSelectedHandler> updateSelectedHandler { get { return (h, e) => h.OnUpdateSelected(e); } }

		private static void GetEventList<T>(GameObject go, List<IEventSystemHandler> results) where T : IEventSystemHandler
		{
			// Only MonoBehaviours are searched, while Unity also sends to any other component that
			// implements the handler interface.
			MonoBehaviour[] behaviours = go.GetComponents<MonoBehaviour>();
			for (int i = 0; i < behaviours.Length; ++i)
			{
				if (behaviours[i] is T && behaviours[i].isActiveAndEnabled)
				{
					results.Add((IEventSystemHandler)behaviours[i]);
				}
			}
		}

		public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
		{
			if (target == null || !target.activeInHierarchy)
			{
				return false;
			}
			List<IEventSystemHandler> handlers = new List<IEventSystemHandler>();
			GetEventList<T>(target, handlers);
			for (int i = 0; i < handlers.Count; ++i)
			{
				try
				{
					functor((T)handlers[i], eventData);
				}
				catch (Exception e)
				{
					Debug.LogException(e);
				}
			}
			return handlers.Count > 0;
		}

		public static bool CanHandleEvent<T>(GameObject go) where T : IEventSystemHandler
		{
			if (go == null || !go.activeInHierarchy)
			{
				return false;
			}
			List<IEventSystemHandler> handlers = new List<IEventSystemHandler>();
			GetEventList<T>(go, handlers);
			return handlers.Count > 0;
		}

		public static GameObject GetEventHandler<T>(GameObject root) where T : IEventSystemHandler
		{
			Transform t = root != null ? root.transform : null;
			while (t != null)
			{
				if (CanHandleEvent<T>(t.gameObject))
				{
					return t.gameObject;
				}
				t = t.parent;
			}
			return null;
		}

		public static GameObject ExecuteHierarchy<T>(GameObject root, BaseEventData eventData, EventFunction<T> callbackFunction) where T : IEventSystemHandler
		{
			Transform t = root != null ? root.transform : null;
			while (t != null)
			{
				if (Execute(t.gameObject, eventData, callbackFunction))
				{
					return t.gameObject;
				}
				t = t.parent;
			}
			return null;
		}
	}

	public class EventSystem : UIBehaviour
	{
		private static readonly List<EventSystem> sSystems = new List<EventSystem>();
		private GameObject selected_;
		private bool selecting_;
		private BaseInputModule current_input_module_;

		public static EventSystem current
		{
			get { return sSystems.Count > 0 ? sSystems[0] : null; }
			set
			{
				// A system that is not in the list is ignored silently, while Unity logs an error
				// for an unknown EventSystem.
				int index = sSystems.IndexOf(value);
				if (index > 0)
				{
					sSystems.RemoveAt(index);
					sSystems.Insert(0, value);
				}
			}
		}

		public bool sendNavigationEvents { get; set; } = true;
		public int pixelDragThreshold { get; set; } = 10;
		public GameObject firstSelectedGameObject { get; set; }
		public GameObject currentSelectedGameObject { get { return selected_; } }
		public bool alreadySelecting { get { return selecting_; } }
		public BaseInputModule currentInputModule { get { return current_input_module_; } }
		/// <summary>
		/// Always true in this stub, while Unity reports whether the application has focus.
		/// </summary>
		public bool isFocused { get { return true; } }

		public void SetSelectedGameObject(GameObject selected)
		{
			SetSelectedGameObject(selected, new BaseEventData(this));
		}

		public void SetSelectedGameObject(GameObject selected, BaseEventData pointer)
		{
			if (selecting_)
			{
				Debug.LogError("Attempting to select " + selected + " while already selecting an object.");
				return;
			}
			if (selected == selected_)
			{
				return;
			}
			selecting_ = true;
			ExecuteEvents.Execute(selected_, pointer, ExecuteEvents.deselectHandler);
			selected_ = selected;
			ExecuteEvents.Execute(selected_, pointer, ExecuteEvents.selectHandler);
			selecting_ = false;
		}

		private static int RaycastComparer(RaycastResult lhs, RaycastResult rhs)
		{
			if (lhs.module != rhs.module)
			{
				Camera lhs_camera = lhs.module.eventCamera;
				Camera rhs_camera = rhs.module.eventCamera;
				if (lhs_camera != null && rhs_camera != null && lhs_camera.depth != rhs_camera.depth)
				{
					return rhs_camera.depth.CompareTo(lhs_camera.depth);
				}
				if (lhs.module.sortOrderPriority != rhs.module.sortOrderPriority)
				{
					return rhs.module.sortOrderPriority.CompareTo(lhs.module.sortOrderPriority);
				}
				if (lhs.module.renderOrderPriority != rhs.module.renderOrderPriority)
				{
					return rhs.module.renderOrderPriority.CompareTo(lhs.module.renderOrderPriority);
				}
			}
			// Sorting layers are compared by their raw ids, while Unity compares their layer
			// values from SortingLayer.GetLayerValueFromID.
			if (lhs.sortingLayer != rhs.sortingLayer)
			{
				return rhs.sortingLayer.CompareTo(lhs.sortingLayer);
			}
			if (lhs.sortingOrder != rhs.sortingOrder)
			{
				return rhs.sortingOrder.CompareTo(lhs.sortingOrder);
			}
			if (lhs.depth != rhs.depth && lhs.module != null && lhs.module.rootRaycaster == rhs.module.rootRaycaster)
			{
				return rhs.depth.CompareTo(lhs.depth);
			}
			if (lhs.distance != rhs.distance)
			{
				return lhs.distance.CompareTo(rhs.distance);
			}
			return lhs.index.CompareTo(rhs.index);
		}

		public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
		{
			raycastResults.Clear();
			BaseRaycaster.sActive.RemoveAll(r => r == null);
			List<BaseRaycaster> raycasters = new List<BaseRaycaster>(BaseRaycaster.sActive);
			for (int i = 0; i < raycasters.Count; ++i)
			{
				if (raycasters[i] != null && raycasters[i].IsActive())
				{
					raycasters[i].Raycast(eventData, raycastResults);
				}
			}
			raycastResults.Sort(RaycastComparer);
		}

		public bool IsPointerOverGameObject()
		{
			return IsPointerOverGameObject(-1);
		}

		public bool IsPointerOverGameObject(int pointerId)
		{
			StandaloneInputModule module = current_input_module_ as StandaloneInputModule;
			return module != null && module.IsPointerOverGameObject(pointerId);
		}

		internal void SetInputModule(BaseInputModule module)
		{
			current_input_module_ = module;
		}

		protected override void OnEnable()
		{
			base.OnEnable();
			sSystems.Add(this);
		}

		protected override void OnDisable()
		{
			sSystems.Remove(this);
			base.OnDisable();
		}

		protected virtual void Update()
		{
			if (current != this)
			{
				return;
			}
			BaseInputModule[] modules = GetComponents<BaseInputModule>();
			BaseInputModule module = null;
			for (int i = 0; i < modules.Length; ++i)
			{
				// The module is picked by IsActive rather than ShouldActivateModule, and
				// ActivateModule, DeactivateModule and UpdateModule are never called, unlike
				// Unity, which ticks every module and activates or deactivates one when the choice
				// changes.
				if (modules[i].IsActive() && modules[i].IsModuleSupported())
				{
					module = modules[i];
					break;
				}
			}
			current_input_module_ = module;
			if (module != null)
			{
				if (selected_ != null)
				{
					// Sent here each frame for whichever module runs, while in Unity the
					// standalone input module's Process sends this event, not the EventSystem.
					ExecuteEvents.Execute(selected_, new BaseEventData(this), ExecuteEvents.updateSelectedHandler);
				}
				module.Process();
			}
		}
	}

	public abstract class BaseInputModule : UIBehaviour
	{
		protected List<RaycastResult> m_RaycastResultCache = new List<RaycastResult>();

		protected EventSystem eventSystem { get { return GetComponent<EventSystem>(); } }

		public abstract void Process();

		public virtual bool IsModuleSupported()
		{
			return true;
		}

		public virtual bool ShouldActivateModule()
		{
			return enabled && gameObject.activeInHierarchy;
		}

		public virtual void ActivateModule()
		{
		}

		public virtual void DeactivateModule()
		{
		}

		public virtual void UpdateModule()
		{
		}

		protected static RaycastResult FindFirstRaycast(List<RaycastResult> candidates)
		{
			for (int i = 0; i < candidates.Count; ++i)
			{
				if (candidates[i].gameObject != null)
				{
					return candidates[i];
				}
			}
			return new RaycastResult();
		}

		// Sends exit to the objects the pointer left and enter to the ones it reached, up to their common parent.
		protected void HandlePointerExitAndEnter(PointerEventData currentPointerData, GameObject newEnterTarget)
		{
			if (newEnterTarget == null || currentPointerData.pointerEnter == null)
			{
				for (int i = 0; i < currentPointerData.hovered.Count; ++i)
				{
					ExecuteEvents.Execute(currentPointerData.hovered[i], currentPointerData, ExecuteEvents.pointerExitHandler);
				}
				currentPointerData.hovered.Clear();
				if (newEnterTarget == null)
				{
					currentPointerData.pointerEnter = null;
					return;
				}
			}
			if (currentPointerData.pointerEnter == newEnterTarget && newEnterTarget != null)
			{
				return;
			}
			GameObject common = FindCommonRoot(currentPointerData.pointerEnter, newEnterTarget);
			if (currentPointerData.pointerEnter != null)
			{
				Transform t = currentPointerData.pointerEnter.transform;
				while (t != null)
				{
					if (common != null && common.transform == t)
					{
						break;
					}
					ExecuteEvents.Execute(t.gameObject, currentPointerData, ExecuteEvents.pointerExitHandler);
					currentPointerData.hovered.Remove(t.gameObject);
					t = t.parent;
				}
			}
			currentPointerData.pointerEnter = newEnterTarget;
			if (newEnterTarget != null)
			{
				Transform t = newEnterTarget.transform;
				while (t != null && t.gameObject != common)
				{
					ExecuteEvents.Execute(t.gameObject, currentPointerData, ExecuteEvents.pointerEnterHandler);
					currentPointerData.hovered.Add(t.gameObject);
					t = t.parent;
				}
			}
		}

		protected static GameObject FindCommonRoot(GameObject g1, GameObject g2)
		{
			if (g1 == null || g2 == null)
			{
				return null;
			}
			Transform t1 = g1.transform;
			while (t1 != null)
			{
				Transform t2 = g2.transform;
				while (t2 != null)
				{
					if (t1 == t2)
					{
						return t1.gameObject;
					}
					t2 = t2.parent;
				}
				t1 = t1.parent;
			}
			return null;
		}
	}

	// Mouse pointer: hover enter/exit, press, release and click on the left button, from Input.
	public class StandaloneInputModule : BaseInputModule
	{
		private PointerEventData pointer_;
		private Vector2 last_position_;

		public string horizontalAxis { get; set; } = "Horizontal";
		public string verticalAxis { get; set; } = "Vertical";
		public string submitButton { get; set; } = "Submit";
		public string cancelButton { get; set; } = "Cancel";
		public float inputActionsPerSecond { get; set; } = 10f;
		public float repeatDelay { get; set; } = 0.5f;
		public bool forceModuleActive { get; set; }

		public bool IsPointerOverGameObject(int pointerId)
		{
			// pointerId is ignored, so any id answers for the single mouse pointer, while Unity
			// looks up the pointer data of that id.
			return pointer_ != null && pointer_.pointerEnter != null;
		}

		/// <summary>
		/// Only hover and the left button are handled, with no drag, drop, scroll, touch or submit,
		/// cancel or move events, and the axis and button names above are never read, unlike
		/// Unity's StandaloneInputModule.
		/// </summary>
		public override void Process()
		{
			EventSystem system = eventSystem;
			if (pointer_ == null)
			{
				pointer_ = new PointerEventData(system);
			}
			pointer_.Reset();
			Vector2 position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
			pointer_.delta = position - last_position_;
			pointer_.position = position;
			pointer_.button = PointerEventData.InputButton.Left;
			last_position_ = position;
			system.RaycastAll(pointer_, m_RaycastResultCache);
			RaycastResult hit = FindFirstRaycast(m_RaycastResultCache);
			pointer_.pointerCurrentRaycast = hit;
			m_RaycastResultCache.Clear();
			HandlePointerExitAndEnter(pointer_, hit.gameObject);

			if (Input.GetMouseButtonDown(0))
			{
				GameObject target = hit.gameObject;
				pointer_.eligibleForClick = true;
				pointer_.pressPosition = position;
				pointer_.pointerPressRaycast = hit;
				GameObject pressed = ExecuteEvents.ExecuteHierarchy(target, pointer_, ExecuteEvents.pointerDownHandler);
				if (pressed == null)
				{
					pressed = ExecuteEvents.GetEventHandler<IPointerClickHandler>(target);
				}
				pointer_.pointerPress = pressed;
				pointer_.rawPointerPress = target;
				pointer_.clickTime = Time.unscaledTime;
				// Deselection runs after pointerDown here, while Unity deselects before sending
				// pointerDown.
				if (ExecuteEvents.GetEventHandler<ISelectHandler>(target) != ExecuteEvents.GetEventHandler<ISelectHandler>(system.currentSelectedGameObject))
				{
					system.SetSelectedGameObject(null, pointer_);
				}
			}
			if (Input.GetMouseButtonUp(0))
			{
				ExecuteEvents.Execute(pointer_.pointerPress, pointer_, ExecuteEvents.pointerUpHandler);
				GameObject click_handler = ExecuteEvents.GetEventHandler<IPointerClickHandler>(hit.gameObject);
				if (pointer_.pointerPress != null && pointer_.pointerPress == click_handler && pointer_.eligibleForClick)
				{
					// clickCount only grows, counting every click since the module was made, and
					// changes on release, while Unity sets it on press, to 1 unless the same
					// object is pressed again within 0.3 seconds.
					pointer_.clickCount++;
					ExecuteEvents.Execute(pointer_.pointerPress, pointer_, ExecuteEvents.pointerClickHandler);
				}
				pointer_.eligibleForClick = false;
				pointer_.pointerPress = null;
				pointer_.rawPointerPress = null;
			}
		}
	}

	public enum EventTriggerType
	{
		PointerEnter = 0,
		PointerExit = 1,
		PointerDown = 2,
		PointerUp = 3,
		PointerClick = 4
	}

	// Calls the callbacks of its entries for the pointer's clicks, entering and leaving that reach its object.
	public class EventTrigger : MonoBehaviour, IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler
	{
		[Serializable]
		public class TriggerEvent : UnityEvent<BaseEventData>
		{
		}

		[Serializable]
		public class Entry
		{
			public EventTriggerType eventID = EventTriggerType.PointerEnter;
			public TriggerEvent callback = new TriggerEvent();
		}

		public List<Entry> triggers { get; set; } = new List<Entry>();

		public virtual void OnPointerClick(PointerEventData eventData)
		{
			Execute(EventTriggerType.PointerClick, eventData);
		}

		public virtual void OnPointerEnter(PointerEventData eventData)
		{
			Execute(EventTriggerType.PointerEnter, eventData);
		}

		public virtual void OnPointerExit(PointerEventData eventData)
		{
			Execute(EventTriggerType.PointerExit, eventData);
		}

		/// <summary>
		/// PointerDown and PointerUp entries never run because this class implements no down or up
		/// handler, and a null callback throws, while Unity's EventTrigger dispatches those and
		/// many more event types and skips null callbacks.
		/// </summary>
		private void Execute(EventTriggerType id, BaseEventData eventData)
		{
			foreach (Entry entry in triggers)
			{
				if (entry.eventID == id)
				{
					entry.callback.Invoke(eventData);
				}
			}
		}
	}
}
