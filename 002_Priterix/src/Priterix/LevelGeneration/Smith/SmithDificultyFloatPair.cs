/*
 * Serializable pair of a difficulty and its weight, summed as cumulative chances by
 * SmithPassDataLoader.GetRandomDifficulty.
 */
using Valrarel;

namespace Priterix.LevelGeneration.Smith
{
    [System.Serializable]
    public class SmithDificultyFloatPair : Pair<EnemyPatternDifficulty
        , float>
    {
    }
}
