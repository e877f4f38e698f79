/*
 * A summoning ritual held by several dark wizards (each one put in it by DarkWizard.SetRitualEnemy).
 * The ritual needs all its summoners: when one leaves its ritual state (DarkWizard.SummonerCanceled,
 * e.g. when it is hit out of it), the ritual breaks and the summoners left are sent out of the
 * ritual as well.
 */
using System.Collections.Generic;
using UnityEngine;
using Priterix.Enemy;

namespace Priterix.InRunMinorEvents
{
	public class SummoningRitual : MonoBehaviour
	{
		#region Fields

		[SerializeField]
		private List<DarkWizard> summoners_ = new List<DarkWizard>();

		#endregion

		#region Methods

		public void SummonerCancel(DarkWizard summoner)
		{
			summoners_.Remove(summoner);

			// The list is emptied before the others are cancelled, so a summoner that reports its
			// own cancel while this runs finds nothing left to cancel.
			List<DarkWizard> remaining_summoners = new List<DarkWizard>(summoners_);
			summoners_.Clear();

			for (int i = 0; i < remaining_summoners.Count; ++i)
			{
				if (remaining_summoners[i] != null)
				{
					remaining_summoners[i].CancelSummoning();
				}
			}
		}

		#endregion
	}
}
