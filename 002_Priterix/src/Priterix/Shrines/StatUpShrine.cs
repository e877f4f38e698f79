/*
 * Pairs each stat with a modifier and keeps a list of these pairs on a shrine. When the shrine is
 * achieved, it passes the list, the duration stat, its icon and its type into a new
 * StatModiferShrineEffect and registers that effect with the player's shrine effect controller.
 */
using System.Collections.Generic;
using Priterix.Shrines;
using UnityEngine;
using Priterix.Stat;
using Valrarel;
using StatModifier = Valrarel.Data.StatModifier;
using StatNodeReference = Valrarel.Data.StatNodeReference;
using System;

namespace Priterix.Shrines {

    /// <summary>
    /// An empty subclass closes the generic Pair to concrete types, so the inspector can serialize
    /// it as a list element.
    /// </summary>
    [Serializable]
    public class StatAndModifierPair : Pair<StatEnum, StatModifier> { }

    /// <summary>
    /// Shrine that increases a player's stat for a certain duration.
    /// </summary>
    public class StatUpShrine : ShrineBase {
        [SerializeField]
        private List<StatAndModifierPair> statModifiers;
        [SerializeField]
        private StatNodeReference duration;

        #region BaseClass Support Methods

        /// <summary>
        /// Each achievement passes the same list and duration references to its new effect.
        /// </summary>
        protected override void OnAchieved() {
            player.pShrineEffectController.AddEffect(
                new StatModiferShrineEffect(player, pIcon, statModifiers, duration, shrine_type_));
        }

        #endregion
    }
}
