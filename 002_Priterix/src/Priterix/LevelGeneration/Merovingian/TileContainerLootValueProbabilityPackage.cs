/*
 * Concrete serializable form of the generic package, used for the per-path loot value odds.
 */
using Valrarel;
using Valrarel.Randomness;
using System;

namespace Priterix.LevelGeneration.Merovingian {
    [Serializable]
    public class TileContainerLootValueProbabilityPackage : ProbabilityPackage<TileContainerLootValueEnum> {
    }
}
