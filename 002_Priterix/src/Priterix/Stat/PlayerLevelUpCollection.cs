/*
 * Serialized pairing of a player character with a CSVAsset, found by character through
 * pPlayerEnum.
 */
using UnityEngine;

using Priterix.Player;
using Valrarel.Data;

namespace Priterix.Stat
{
    [System.Serializable]
    public class PlayerLevelUpCollection
    {
        [SerializeField]
        private PlayerCharacterEnum player_enum_;
        [SerializeField]
        private CSVAsset CSVFile;

        public PlayerCharacterEnum pPlayerEnum { get { return player_enum_; } }
    }
}
