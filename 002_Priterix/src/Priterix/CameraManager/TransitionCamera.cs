/*
 * Moves a dedicated camera handle from a start state to a target handle's state over a computed
 * time. StartTransition copies the start state from a given handle or from the camera manager,
 * then pushes this handle, drops any other transition handles from the stack and records the
 * initial values. Each Update then advances a timer and interpolates position, screen overlay and
 * size along curves while shake eases toward the target. FinishTransition pops the handle and
 * raises both the serialized event and the callback. The target handle is read again every frame,
 * so a moving target is followed.
 */
using Valrarel;
using Valrarel.Events;
using Valrarel.Utilities;
using UnityEngine;

namespace Priterix.CameraManager
{
	public class TransitionCamera : MonoBehaviour
	{
		#region Fields
        [SerializeField]
        public float size_reach_error_sqr_ = 0.01f;
        [SerializeField]
        public float shake_reach_error_sqr_ = 0.01f;

		[SerializeField]
		private CameraHandle camera_handle_;

		[SerializeField]
		private float screen_overlay_lerp_factor_;

		/// <summary>
		/// Fraction of the remaining shake gap closed each frame, so the shake approach depends on
		/// frame count rather than on duration_.
		/// </summary>
		[SerializeField]
		private float shake_lerp_factor_;

		[SerializeField, ValrarelEvent(typeof(TransitionCamera), "sender")]
		private ValrarelEvent on_transition_finished_;

		[SerializeField]
		private AnimationCurve position_curve_;

		/// <summary>
		/// Maps the distance between the start and target positions to a duration. The size and
		/// overlay duration curves do the same for their absolute differences.
		/// </summary>
		[SerializeField]
		private AnimationCurve duration_of_position_curve_;

		[SerializeField]
		private AnimationCurve size_curve_;

		[SerializeField]
		private AnimationCurve duration_of_size_curve_;

		[SerializeField]
		private AnimationCurve screen_overlay_curve_;

		[SerializeField]
		private AnimationCurve duration_of_screen_overlay_curve_;

		private TransitionCameraFinishedDelegate on_finished_;

		private CameraHandle target_handle_;

		private Vector3 initial_position_;

		private float initial_size_;

		private float initial_screen_overlay_;

		/// <summary>
		/// Update does nothing while this is false. InitializeTransition sets it and
		/// FinishTransition clears it.
		/// </summary>
		private bool enabled_;

		private float last_move_speed_;

		private float timer_;

		private float duration_;
		#endregion

		#region Methods

		public void StartTransition(CameraHandle initial_handle, CameraHandle target_handle, TransitionCameraFinishedDelegate on_finished)
		{
			camera_handle_.CloneFromHandle(initial_handle);
			// The aspect-ratio flag comes from the target, not the start, so it holds for the
			// whole transition.
			camera_handle_.pIsCinematicAspectRatio = target_handle.pIsCinematicAspectRatio;
			InitializeTransition(target_handle, on_finished);
		}

		public void StartTransition(CameraHandle target_handle, TransitionCameraFinishedDelegate on_finished)
		{
			camera_handle_.CloneFromManager();
			camera_handle_.pIsCinematicAspectRatio = target_handle.pIsCinematicAspectRatio;
			InitializeTransition(target_handle, on_finished);
		}

		private void InitializeTransition(CameraHandle target_handle, TransitionCameraFinishedDelegate on_finished)
		{
			on_finished_ = on_finished;
			target_handle_ = target_handle;
			// Pushes this handle, then removes every other handle that carries a TransitionCamera,
			// so a new transition replaces any running one on the stack.
			camera_handle_.Push();
			PopAllOtherTransition();
			CameraManagerComponent.sSingleton.ForceUpdate(false);
			enabled_ = true;
			last_move_speed_ = 0;

			initial_position_ = camera_handle_.pTransform.position;
			initial_size_ = camera_handle_.pCameraSize;
			initial_screen_overlay_ = camera_handle_.pScreenOverlayIntensity;
			timer_ = 0;

			float distance = (target_handle_.pTransform.position - initial_position_).magnitude;
			float position_duration = duration_of_position_curve_.Evaluate(distance);
			float overlay_duration = duration_of_screen_overlay_curve_.Evaluate(Mathf.Abs(target_handle_.pScreenOverlayIntensity - initial_screen_overlay_));
			float size_duration = duration_of_size_curve_.Evaluate(Mathf.Abs(target_handle_.pCameraSize - initial_size_));

			// The longest of the three durations is used. For example, position 0.5, overlay 0.2
			// and size 0.8 give 0.8, and each channel spans that full time along its own curve.
			duration_ = Mathf.Max(position_duration, overlay_duration, size_duration);
		}

		private void PopAllOtherTransition()
		{
			CameraManagerComponent.sSingleton.pHandleStack.PopHandles(
				delegate (CameraHandle handle)
				{
					return handle != camera_handle_ && handle.GetComponent<TransitionCamera>() != null;
				}
			);
		}

		private void FinishTransition()
		{
			enabled_ = false;

			// Pops only if the handle is still on the stack, since another TransitionCamera's
			// PopAllOtherTransition may already have removed it.
			if (CameraManagerComponent.sSingleton.pHandleStack.IsHandleInStack(camera_handle_))
			{
				camera_handle_.Pop();
			}

			// Cleared before the callbacks run, so a callback that starts a new transition keeps
			// its new target.
			target_handle_ = null;

			on_transition_finished_.InvokeEvent(this, this);

			if (on_finished_ != null)
			{
				on_finished_(this);
			}
		}

		private void Update()
		{
			if (enabled_)
			{
				if (target_handle_ == null)
				{
					Debug.LogWarning("Target camera handle of '" + LogUtility.GetComponentFullName(this) + "' is null. Finishing transition.");
					FinishTransition();
				}
				else
				{
					bool shake_finished = true;
					// The timer is clamped to duration_, so n never exceeds 1.
					timer_ = Mathf.Min(Time.pGame.pDeltaTime + timer_, duration_);
					float n = timer_ / duration_;				

					// A zero duration leaves the timer at 0, and 0/0 gives NaN, so n is forced to
					// 1 and the end state is applied at once.
					if (duration_ <= 0f)
					{
						n = 1f;
					}

					InterpolatePosition(n);
					InterpolateScreenOverlay(n);
					InterpolateSize(n);
					shake_finished &= InterpolateShake();

					// Finishes only when time is up and the shake is within tolerance, so a
					// transition can run past duration_ while the shake settles.
					if (timer_ >= duration_ && shake_finished)
					{
						FinishTransition();						
					}
				}
			}
		}

		private void InterpolatePosition(float t)
		{
            float t_curve = position_curve_.Evaluate(t);
            camera_handle_.pTransform.position = Vector3.Lerp(initial_position_, target_handle_.pTransform.position, t_curve);
		}

		private void InterpolateSize(float t)
		{
			float t_curve = size_curve_.Evaluate(t);
			camera_handle_.pCameraSize = Mathf.Lerp(initial_size_, target_handle_.pCameraSize, t_curve);
		}

		private void InterpolateScreenOverlay(float t)
		{
			float t_curve = screen_overlay_curve_.Evaluate(t);
			camera_handle_.pScreenOverlayIntensity = Mathf.Lerp(initial_screen_overlay_, target_handle_.pScreenOverlayIntensity, t_curve);
		}

		private bool InterpolateShake()
		{
			// Example with factor 0.2, shake 0 and target 1: the value goes 0.2, 0.36, 0.488 and
			// so on, and counts as reached once it is within shake_reach_error_sqr_ of the target.
			camera_handle_.pCameraShakeAmount = Mathf.Lerp(camera_handle_.pCameraShakeAmount, target_handle_.pCameraShakeAmount, shake_lerp_factor_);
			return Mathf.Abs(target_handle_.pCameraShakeAmount - camera_handle_.pCameraShakeAmount) <= shake_reach_error_sqr_;
		}

		#endregion
	}
}
