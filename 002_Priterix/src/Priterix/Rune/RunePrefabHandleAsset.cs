/*
 * A prefab handle that carries a rune's data and hands most of it to each clone's
 * RuneComponentBase. The character and the stat requirement are not passed on.
 */
using UnityEngine;
using Priterix.Player;
using Valrarel.Data;
using Valrarel.Handle;

namespace Priterix.Rune
{
	public class RunePrefabHandleAsset : PrefabHandle
	{
		#region Public Parameters
		public PlayerCharacterEnum character_;
		public RuneTypeEnum rune_type_;
		public RuneSlotEnum slot_;
		public StatNodeReference rune_stat_requirement;
		public Sprite icon_;
		public Color rune_color_;

		public string name_;
		public string description_;

		public float collider_radius_ = 1.25f;

		#endregion

		#region Public Functions
		override public GameObject ForceClonePrefab()
		{
			var rune = base.ForceClonePrefab();
			// A failed base clone is passed through as null.
			if (rune == null)
			{
				return null;
			}

			// The prefab must have a RuneComponentBase, otherwise this dereferences null.
			rune.GetComponent<RuneComponentBase>().Initialize( rune_type_, slot_, icon_, name_, description_, rune_color_, collider_radius_ );

			return rune;
		}
		#endregion
	}
}
