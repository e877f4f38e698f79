/*
 * The saved part of the player's potion collection (GameManagerSaveData.pPotions): the potions
 * owned, one entry per potion.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Priterix.Potion
{
	[System.Serializable]
	public class PotionCollectionSaveData
	{
		#region Fields

		[SerializeField]
		private List<PotionsEnum> potions_ = new List<PotionsEnum>();

		#endregion

		#region Properties

		public List<PotionsEnum> pPotions { get { return potions_; } }

		#endregion
	}
}
