// Plays an Animator state in the direction the FaceDirectionComponent faces: "Move" facing up plays "Move-Up".
using UnityEngine;
using Valrarel;

namespace Priterix.Animation
{
	public class DirectionalAnimationComponent : MonoBehaviour
	{
		#region Constants

		public const string kDirectionSeparator = "-";

		#endregion

		#region Fields

		[SerializeField]
		private Animator animator_;

		[SerializeField]
		private FaceDirectionComponent face_direction_;

		[SerializeField]
		private FaceDirectionMode default_mode_ = FaceDirectionMode.FourDirection;

		#endregion

		#region Properties

		public Animator pAnimator { get { return animator_; } }

		public FaceDirectionComponent pFaceDirection { get { return face_direction_; } }

		public FaceDirectionMode pDefaultMode
		{
			get { return default_mode_; }
			set { default_mode_ = value; }
		}

		#endregion

		#region Methods

		public void Play(string state_name)
		{
			Play(state_name, 0, FaceDirectionMode.None);
		}

		public void Play(string state_name, float normalized_time)
		{
			animator_.Play(state_name, 0, normalized_time);
		}

		public void Play(string state_name, FaceDirectionMode mode)
		{
			Play(state_name, 0, mode);
		}

		public void Play(string state_name, int layer, FaceDirectionMode mode)
		{
			animator_.Play(GetDirectionalStateName(state_name, mode), layer, 0.0f);
		}

		public void SetAnimationSpeed(float speed)
		{
			animator_.speed = speed;
		}

		/// <summary>The state's name with the direction faced, e.g. "Move-SideUp"; two directions are made by mirroring, so they keep the plain name.</summary>
		public string GetDirectionalStateName(string state_name, FaceDirectionMode mode)
		{
			mode = ResolveMode(mode);
			if (mode == FaceDirectionMode.None || mode == FaceDirectionMode.TwoDirection || face_direction_ == null)
			{
				return state_name;
			}

			DirectionEnum direction = face_direction_.GetCurrentDirection(mode);
			return state_name + kDirectionSeparator + direction.GetAnimationDirection();
		}

		private FaceDirectionMode ResolveMode(FaceDirectionMode mode)
		{
			if (mode == FaceDirectionMode.DefaultMode)
			{
				mode = default_mode_;
			}
			if (mode == FaceDirectionMode.ComponentMode)
			{
				mode = face_direction_ == null ? FaceDirectionMode.None : face_direction_.pMode;
			}
			if (mode == FaceDirectionMode.DefaultMode || mode == FaceDirectionMode.ComponentMode)
			{
				// The modes point at each other: fall back to the plain state.
				mode = FaceDirectionMode.None;
			}
			return mode;
		}

		#endregion
	}
}
