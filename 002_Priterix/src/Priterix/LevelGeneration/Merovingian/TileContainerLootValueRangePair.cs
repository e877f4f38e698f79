/*
 * Serializable pairing of a loot value with its giver count range; GetResourceDropperCountRange
 * searches a list of these.
 */
using Valrarel;
using System;

namespace Priterix.LevelGeneration.Merovingian {
    [Serializable]
    public class TileContainerLootValueRangePair : Pair<TileContainerLootValueEnum, RangeValue> {

        public TileContainerLootValueRangePair(TileContainerLootValueEnum pair1, RangeValue pair2) :
            base(pair1, pair2) {
        }
    }
}
