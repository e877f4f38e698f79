/*
 * Serializable mental text line tied to one character, with a weight that is the fixed initial
 * weight.
 */
using System;
using UnityEngine;
using Priterix.Player;
using Priterix.Stat;

namespace Priterix.Narrative
{
	[Serializable]
	public class MentalTextData
	{
		[SerializeField] EntityEnum		character_;

		[SerializeField] string text_;
		[SerializeField] int visit_count_;
		[SerializeField] int init_weight_;

		public EntityEnum pCharacter 	{ get { return this.character_; } }
		public string pText 			{ get { return this.text_; } }

		public int GetWeight()
		{
			return init_weight_;
		}
	}
}
