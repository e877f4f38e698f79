/*
 * Carries per-scene presentation settings: pause permission, UI parameters, an occlusion flag and
 * a render output mode. DirectorComponent reads these while the handle is active on its stack.
 * Push and Pop forward to that stack through the director singleton, and log an error instead of
 * acting when no director is found. The activation hooks do nothing.
 */
using Valrarel.Handle;
using Priterix.CameraManager;

namespace Priterix.Director
{
	public class DirectorHandle : ControlHandle
	{
        #region Constructors

        public DirectorHandle()
            : base()
        {
            // Defaults to Camera output, and Unity serialization can overwrite this after
            // construction.
            render_output_ = RenderOutputMode.Camera;
        }

        #endregion

		#region Properties

		public bool pIsPauseAlowed
		{
			get
			{
				return is_pause_alowed_;
			}
		}

		public UIParameters pUI
		{
			get
			{
				return ui_;
			}
		}

		public bool pIsOcclusionEnabled
		{
			get
			{
				return is_occlusion_enabled_;
			}
		}

		public RenderOutputMode pRenderOutput
		{
			get
			{
				return render_output_;
			}
		}
		#endregion

		#region Methods

		public override void Activated()
		{

		}

		public override void Deactivated()
		{

		}
		
		public override void Used()
		{

		}

		public override void Push()
		{
			DoThisOnHandle
			(
				delegate(DirectorComponent manager, DirectorHandle handle)
				{
					manager.pHandleStack.PushHandle(handle);			
				}
			);
		}

		public override void Pop()
		{
			DoThisOnHandle
			(
				delegate(DirectorComponent manager, DirectorHandle handle)
				{
					manager.pHandleStack.PopHandle(handle);
				}
			);
		}

		private void DoThisOnHandle(System.Action<DirectorComponent, DirectorHandle> action)
		{
			DirectorComponent manager = DirectorComponent.sSingleton;

			if (manager != null)
			{
				action(manager, this);
			}
			else
			{
				UnityEngine.Debug.LogError("No director in scene!", this);
			}
		}
		#endregion

		#region Fields

		[UnityEngine.SerializeField]
		private bool is_pause_alowed_;

		[UnityEngine.SerializeField]
		private UIParameters ui_;

		[UnityEngine.SerializeField]
		private bool is_occlusion_enabled_;

		[UnityEngine.SerializeField]
		private RenderOutputMode render_output_;

		#endregion
	}
}
