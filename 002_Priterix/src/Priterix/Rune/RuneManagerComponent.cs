/*
 * Holds a player's runes with at most one per slot, provided the list was built through AddRune.
 * Adding a rune to an occupied slot first removes the old rune. Each add or removal reparents the
 * rune and reports the change through the player's rune-changed event. Initialize must run before
 * any add or removal, since both raise events on the stored player.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Priterix.Rune
{
	public class RuneManagerComponent : MonoBehaviour 
	{
		#region Public Parameters
		public Transform runes_parent_;
		#endregion
		#region Serialized Private Parameters
		[SerializeField]private List<RuneComponentBase> runes_;
		#endregion
		#region Private Parameters
		private Player.PlayerBase player_;
		#endregion
		
		#region Public Functions
		/// <summary>
		/// Linear search returning the first match, or null when no rune occupies the slot.
		/// </summary>
		public RuneComponentBase GetRune( RuneSlotEnum slot_enum )
		{
			for( int i = 0; i < runes_.Count; i++ )
			{
				if( runes_[i].GetRuneSlot() == slot_enum )
				{
					return runes_[i];
				}
			}

			return null;
		}

		public RuneComponentBase GetRune( RuneTypeEnum rune_enum )
		{
			for( int i = 0; i < runes_.Count; i++ )
			{
				if( runes_[i].pRuneEnum == rune_enum )
				{
					return runes_[i];
				}
			}

			return null;
		}

		public bool HasRune( RuneTypeEnum rune_enum )
		{
			for( int i = 0; i < runes_.Count; i++ )
			{
				if( runes_[i].pRuneEnum == rune_enum )
				{
					return true;
				}
			}
			
			return false;
		}

		public bool CheckSlot( RuneSlotEnum slot_enum )
		{
			return GetRune( slot_enum ) != null;
		}

		public void AddRune( RuneComponentBase rune )
		{
			var old_rune = GetRune( rune.GetRuneSlot() );

			// A replacement raises two events: (slot, old, null) from RemoveRune, then (slot,
			// null, new) below.
			if( old_rune != null )
			{
				RemoveRune( old_rune );
			}
			
			rune.transform.parent = runes_parent_;
			runes_.Add( rune );
			rune.Added();

			player_.RaiseOnRuneChanged( rune.GetRuneSlot(), null, rune );
		}

		public void OnRelease_EventHandler(object sender, object parameter)
		{
			// Iterates backwards because RemoveRune shrinks the list.
			for( int i = runes_.Count - 1; i >= 0; i-- )
			{
				RemoveRune( runes_[i] );
			}
		}

		public void Initialize( Player.PlayerBase player ) 
		{
			player_ = player;
		}
		#endregion

		#region Private Functions
		private void RemoveRune( RuneComponentBase rune )
		{
			// Zeroing the local position while still parented places the rune at the parent's
			// position; unparenting then keeps that world position.
			rune.transform.localPosition = Vector3.zero;
			rune.transform.parent = null;

			runes_.Remove( rune );
			rune.Droped( runes_parent_ );

			player_.RaiseOnRuneChanged( rune.GetRuneSlot(), rune, null );
		}
		#endregion
	}
}
