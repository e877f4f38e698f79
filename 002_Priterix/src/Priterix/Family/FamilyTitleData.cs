/*
 * Serializable pair of an XP requirement and a title string, both exposed read-only.
 */
using System;
using UnityEngine;

namespace Priterix.Family
{
	[Serializable]
	public class FamilyTitleData
	{
		[SerializeField] int xp_requirement_;
		[SerializeField] string title_;

		public int pXPRequirement 		{ get { return this.xp_requirement_; } }
		public string pTitle			{ get { return this.title_; } }

	}
}
