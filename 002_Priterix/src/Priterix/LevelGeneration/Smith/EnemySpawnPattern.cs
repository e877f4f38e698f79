/*
 * Inspector asset describing one enemy group: prefab handles with count ranges, a difficulty, and
 * flags telling whether SmithPassDataLoader may use it for ambushes, prespawned areas, or both.
 */
using Valrarel;
using System.Collections.Generic;
using UnityEngine;

namespace Priterix.LevelGeneration.Smith
{
    public class EnemySpawnPattern : ScriptableObject, IValrarelClonable, IValrarelClonable<EnemySpawnPattern>
    {
        public bool pUsedForAmbush { get { return used_for_ambush_; } }

        public bool pUsedForPrespawned { get { return used_for_prespawned_; } }

        [SerializeField]
        private EnemyPatternDifficulty difficulty_;
        public EnemyPatternDifficulty pDifficulty { get { return difficulty_; } }

        [SerializeField]
        private List<PrefabHandleCountRangePair> spawning_objects_;
        public List<PrefabHandleCountRangePair> pSpawningObjects { get { return spawning_objects_; } }

        [SerializeField]
        private bool used_for_ambush_ = true;

        [SerializeField]
        private bool used_for_prespawned_ = true;

        /// <summary>
        /// Returns this same asset rather than a copy, so every clone shares one pattern.
        /// </summary>
        public EnemySpawnPattern Clone()
        {
            return this;
        }

        public object ObjectClone()
        {
            return Clone();
        }

        /// <summary>
        /// Returns the asset name so the pattern prints readably.
        /// </summary>
        public override string ToString()
        {
            return name;
        }
    }
}
