/*
 * Gives a PlayableCharacterUpgradeEnum its analytics label, which is simply the enum member's name
 * from ToString.
 */
using UnityEngine;

namespace Priterix.Player
{
    public static class PlayableCharacterUpgradeEnumExtensions
    {
        public static string GetAnalyticName(this PlayableCharacterUpgradeEnum upgrade)
        {
            return upgrade.ToString();
        }
    }
}
