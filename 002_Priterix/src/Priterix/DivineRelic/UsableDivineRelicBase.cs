// A divine relic the player carries in the use slot and triggers: it acts for a while, then cools down before the next use.
using UnityEngine;

namespace Priterix.DivineRelic
{
	public abstract class UsableDivineRelicBase : DivineRelicBase
	{
		#region Fields

		[SerializeField]
		private Sprite hud_icon_;

		[SerializeField]
		private float use_duration_;

		[SerializeField]
		private float cooldown_;

		private bool is_using_;

		private float use_timer_;

		private float cooldown_timer_;

		#endregion

		#region Events

		public event UsableDivineRelicStateChangeDelegate OnUseStarted;
		public event UsableDivineRelicStateChangeDelegate OnUseEnded;
		public event UsableDivineRelicStateChangeDelegate OnDroped;

		#endregion

		#region Properties

		public Sprite pHUDIcon { get { return hud_icon_; } }

		public bool pIsUsing { get { return is_using_; } }

		/// <summary>0 right after a use, 1 when the relic can be used again.</summary>
		public float pRelativeCooldownPassed
		{
			get
			{
				if (is_using_)
				{
					return 0.0f;
				}
				return cooldown_ <= 0.0f ? 1.0f : Mathf.Clamp01(cooldown_timer_ / cooldown_);
			}
		}

		#endregion

		#region Methods

		protected abstract void UseActionStart();
		protected abstract void UseActionUpdate();
		protected abstract void UseActionEnd();

		public void UseStart()
		{
			if (is_using_ || pRelativeCooldownPassed < 1.0f)
			{
				return;
			}

			is_using_ = true;
			use_timer_ = 0.0f;
			UseActionStart();

			if (OnUseStarted != null)
			{
				OnUseStarted(this);
			}
		}

		private void UseEnd()
		{
			is_using_ = false;
			cooldown_timer_ = 0.0f;
			UseActionEnd();

			if (OnUseEnded != null)
			{
				OnUseEnded(this);
			}
		}

		/// <summary>Leaves the relic on the ground, ready to be picked up again.</summary>
		public void Drop(Transform new_parent, Vector2 drop_position)
		{
			if (is_using_)
			{
				UseEnd();
			}

			pTransform.parent = new_parent;
			pTransform.position = drop_position;
			SetVisualEnabled(true);
			triggerComponent.Enable();

			RaiseOnDroped();
		}

		public void RaiseOnDroped()
		{
			if (OnDroped != null)
			{
				OnDroped(this);
			}
		}

		protected override void NotifyDivineRelicContainer()
		{
			cooldown_timer_ = cooldown_;
			pPlayer.pDivineRelicContainer.AddUsableDivineRelic(this);
		}

		private void Update()
		{
			if (is_using_)
			{
				use_timer_ += Time.pLevel.pDeltaTime;
				UseActionUpdate();
				if (use_timer_ >= use_duration_)
				{
					UseEnd();
				}
			}
			else if (cooldown_timer_ < cooldown_)
			{
				cooldown_timer_ += Time.pLevel.pDeltaTime;
			}
		}

		#endregion
	}
}
