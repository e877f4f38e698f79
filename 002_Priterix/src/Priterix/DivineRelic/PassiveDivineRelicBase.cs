// A divine relic that works by itself once the player picks it up, until it leaves the player.
using System;
using UnityEngine;
using Valrarel.Pool;

namespace Priterix.DivineRelic
{
	public abstract class PassiveDivineRelicBase : DivineRelicBase
	{
		#region Fields

		[SerializeField]
		private Sprite hud_icon_;

		#endregion

		#region Events

		public event Action OnActivated;

		#endregion

		#region Properties

		public Sprite pHUDIcon { get { return hud_icon_; } }

		#endregion

		#region Methods

		/// <summary>Undoes what the relic did to its player when it was achieved.</summary>
		public abstract void Nullify();

		protected void RaiseOnActivated()
		{
			if (OnActivated != null)
			{
				OnActivated();
			}
		}

		protected override void NotifyDivineRelicContainer()
		{
			pPlayer.pDivineRelicContainer.AddPassiveDivineRelic(this);

			// The container releases the relic to the pool when the player loses it: its effect goes with it.
			GetComponent<PooledObjectComponent>().OnNextReleasing += PooledObject_OnNextReleasing;

			RaiseOnActivated();
		}

		private void PooledObject_OnNextReleasing(PooledObjectComponent pooled_object)
		{
			Nullify();
		}

		#endregion
	}
}
