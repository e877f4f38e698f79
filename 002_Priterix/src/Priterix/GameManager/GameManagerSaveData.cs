/*
 * Serializable record that GameManagerComponent builds when saving and applies when loading. It
 * holds a save version plus one memento or save-data object for each persisted system.
 */
using UnityEngine;
using Priterix.Home;
using Valrarel.Data;
using Priterix.Potion;

namespace Priterix.GameManager
{
	[System.Serializable]
	public class GameManagerSaveData
	{
		#region control variables

		/// <summary>
		/// Taken from the version manager's current version on save. Load passes it to
		/// BeginLoading, or -1 when reading failed.
		/// </summary>
		public int pSaveVersion
		{
			get;
			set;
		}

		#endregion

		#region data variables

		public DataMementoBase pNarrationManager
		{
			get;
			set;
		}

		public DataMementoBase pInventory
		{
			get;
			set;
		}

		[SerializeField]
		private HomeManagerSaveData home_manager_;

		public HomeManagerSaveData pHomeManager
		{
			get
			{
				return home_manager_;
			}
			set
			{
				home_manager_ = value;
			}
		}

		public DataMementoBase pGameData
		{
			get;
			set;
		}

		public DataMementoBase pMentalTextManager
		{
			get;
			set;
		}

		/// <summary>
		/// GameManagerComponent.GetSaveData never sets this, so it stays null in the saves it
		/// builds.
		/// </summary>
		public DataMementoBase pWorkshopRankList
		{
			get;
			set;
		}

		[SerializeField]
		private PotionCollectionSaveData potions_;

		public PotionCollectionSaveData pPotions
		{
			get
			{
				return potions_;
			}
			set
			{
				potions_ = value;
			}
		}

		#endregion
	}
}
