/*
 * Per-frame mouse state. Update caches Input.mousePosition and sets Cursor.visible to the
 * requested visibility unless joystick mode is on. ShowCursor and HideCursor only record a request
 * that the next Update applies, so pIsVisible can differ from pRequestedCursorVisible.
 * pWorldPosition converts the cached screen position through the camera manager.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Priterix.UI
{
	public class MouseCursor : MonoBehaviour
	{
		public static MouseCursor sSingleton;

		public Vector2 pWorldPosition
		{
			get
			{
				return CameraManager.CameraManagerComponent.sSingleton.ScreenToWorldPoint(pMouseInputPosition);
			}
		}

		public Vector3 pMouseInputPosition
		{
			get; private set;
		}

		public bool pIsVisible
		{
			get
			{
				return Cursor.visible;
			}
		}

		public bool pRequestedCursorVisible { get; private set; }

		void Awake()
		{
			MouseCursor.sSingleton = this;
		}

		void Start()
		{
			pMouseInputPosition = Input.mousePosition;
		}

		void Update()
		{
			pMouseInputPosition = Input.mousePosition;

			bool joystick_mode = Priterix.InputHandling.InputFoundationComponent.sSingleton.pUIPackage.pJoystickMode;

			Cursor.visible = !joystick_mode && pRequestedCursorVisible;
		}

		public void ShowCursor()
		{
			pRequestedCursorVisible = true;
		}

		public void HideCursor()
		{
			pRequestedCursorVisible = false;
		}
	}
}
