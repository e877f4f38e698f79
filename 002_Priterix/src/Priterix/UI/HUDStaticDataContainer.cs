/*
 * Scene-wide holder for HUD data. Awake publishes the instance through sSingleton. GetData returns
 * the first entry of players_ whose character enum matches, or the default value when none does.
 * The relic prefab is exposed read-only.
 */
using UnityEngine;
using System.Collections.Generic;
using Priterix.Player;
using Valrarel.Handle;

namespace Priterix.UI
{
	public class HUDStaticDataContainer : MonoBehaviour
	{
		public static HUDStaticDataContainer sSingleton
		{
			get; private set;
		}

		[SerializeField]
		private List<PlayerHUDData> players_;
		public PlayerHUDData GetData(PlayerCharacterEnum player_character_enum)
		{
			return players_.Find((PlayerHUDData data) => { return data.pPlayerCharacterEnum == player_character_enum; });
		}

		[SerializeField]
		private PrefabHandle divine_relic_prefab_;
		public PrefabHandle pDivineRelicPrefab
		{
			get
			{
				return divine_relic_prefab_;
			}
		}

		void Awake()
		{
			HUDStaticDataContainer.sSingleton = this;
		}
	}
}
