/*
 * Pass data holding the players' start positions. It keeps a reference to the list it is given,
 * and merging through Add is not supported.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Priterix.LevelGeneration.Players {
    public class PlayersMatrixPassData : MatrixPassDataBase {
        private List<Vector2> players_start_position_;

        public PlayersMatrixPassData(List<Vector2> players_start_position) {
            players_start_position_ = players_start_position;
        }

        public List<Vector2> pPlayersStartPosition { get { return players_start_position_; } }

        /// <summary>
        /// Any attempt to combine two of these throws NotSupportedException.
        /// </summary>
        public override void Add(MatrixPassDataBase operand_b) {
            throw new NotSupportedException();
        }
    }
}
