/*
 * Assigns an enemy spawn pattern to each EnemySpawnAreaComponent found in the scene when level
 * data loads. It splits the configured patterns into ambush and prespawned lists sorted by
 * difficulty, and records where each difficulty's run ends. For each area it finds the room, rolls
 * ambush against the area's chance, rolls a weighted difficulty and picks a random pattern of it.
 * Areas in rooms whose SmithTileContainerData forbids enemies, or with no matching pattern, are
 * disabled. The instance is exposed as sSingleton between load and unload.
 */
using Valrarel;
using Valrarel.Handle;
using Valrarel.Utilities;
using System;
using System.Collections.Generic;
using UnityEngine;
using Priterix.LevelGeneration.Copenhagen;
using Priterix.LevelGeneration.Environment;
using Priterix.LevelGeneration.Smith;
using Priterix.Utilities;

namespace Priterix.LevelGeneration.Smith
{
    public class SmithPassDataLoader : MatrixPassDataLoaderBase
    {
        /// <summary>
        /// Set on load and cleared on unload, so it is null outside a loaded level.
        /// </summary>
        public static SmithPassDataLoader sSingleton { get; private set; }

        [SerializeField]
        [PairPropertyDrawer(1, 0.6f)]
        private List<SmithDificultyFloatPair> difficulty_chances_;

        [SerializeField]
        private EnemySpawnPattern[] patterns_;
        public EnemySpawnPattern[] pPatterns { get { return patterns_; } }

        [SerializeField]
        private DarkCorpseParametersAsset dark_corpse_parameters_;
        public DarkCorpseParametersAsset pDarkCorpseParameters { get { return dark_corpse_parameters_; } }

        [SerializeField]
        [Range(0.0f, 1.0f)]
        private float champion_chance_ = 0.02f;

        /// <summary>
        /// Rebuilt from patterns_ on each load; a pattern flagged for both uses appears in both
        /// lists.
        /// </summary>
        List<EnemySpawnPattern> prespawned_patterns_;
        List<EnemySpawnPattern> ambush_patterns_;

        /// <summary>
        /// Each entry pairs a difficulty with the index of the last pattern of that difficulty in
        /// the matching sorted list.
        /// </summary>
        List<Pair<EnemyPatternDifficulty, int>> prespawned_pattern_partitions_;
        List<Pair<EnemyPatternDifficulty, int>> ambush_pattern_partitions_;

        public int SpawnAreaComponent { get; private set; }

        public override List<Type> GetRequiredDataTypes()
        {
            return null;
        }

        /// <summary>
        /// Names EnvironmentMatrixPassDataLoader as a type this loader requires.
        /// </summary>
        public override List<Type> GetRequiredTypes()
        {
            List<Type> loader_order_list = new List<Type>();

            loader_order_list.Add(typeof(EnvironmentMatrixPassDataLoader));

            return loader_order_list;
        }
        protected override void LoadingData(TileContainersProxyCollection tile_containers_proxy_collection, List<MatrixPassDataBase> required_datas)
        {
            sSingleton = this;
            
            // The lists must exist and be sorted before the partitions are computed from them.
            InitializeAuxilaryPatternLists();
            InitializeDifficultyPartitions();

            var containers = FindObjectsOfType<EnemySpawnAreaComponent>();

            for (int i = 0; i < containers.Length; i++)
            {
                var room = Utilities.Architect.GetRoomByParent(containers[i]);


                if (room == null)
                {
                    throw new Exception(LogUtility.GetComponentFullName(containers[i]));
                }

                var smith_tile_data = room.pDataCollection.GetData<SmithTileContainerData>();

                EnemySpawnPattern pattern = null;
                bool is_ambush = false;

                // A room without SmithTileContainerData counts as allowed; only data with
                // pIsAllowed false leaves the pattern null.
                if (smith_tile_data == null || smith_tile_data.pIsAllowed)
                {
                    // Random.Range with floats includes both ends, so an area chance of 0 never
                    // yields an ambush.
                    is_ambush = UnityEngine.Random.Range(0f, 1f) < containers[i].pAmbushChance;
                    pattern = GetRandomPattern(is_ambush);
                }

                containers[i].champion_chance_ = champion_chance_;

                if (pattern != null)
                {
                    containers[i].Prepare(pattern, is_ambush);
                }
                else
                {
                    containers[i].Disable();
                }

            }
        }

        /// <summary>
        /// Walks each sorted list once and opens a new partition at every change of difficulty.
        /// Seeding last_difficulty_type with a difficulty other than the first pattern's forces the
        /// first element to open one. Example: difficulties Easy, Easy, Hard give (Easy, 0), raised
        /// to (Easy, 1), then (Hard, 2).
        /// </summary>
        void InitializeDifficultyPartitions()
        {
            prespawned_pattern_partitions_ = new List<Pair<EnemyPatternDifficulty, int>>();
            ambush_pattern_partitions_ = new List<Pair<EnemyPatternDifficulty, int>>();

            EnemyPatternDifficulty last_difficulty_type;

            // Needs at least one prespawned pattern, since the first element is read here without
            // a count check; the ambush list is guarded below.
            if (prespawned_patterns_[0].pDifficulty == EnemyPatternDifficulty.Easy)
            {
                last_difficulty_type = EnemyPatternDifficulty.Hard;
            }
            else
            {
                last_difficulty_type = EnemyPatternDifficulty.Easy;
            }

            for (int i = 0; i < prespawned_patterns_.Count; i++)
            {
                if (prespawned_patterns_[i].pDifficulty == last_difficulty_type)
                {
                    // pPair2 starts at the run's first index, so each further match moves it to
                    // the run's current last index.
                    prespawned_pattern_partitions_[prespawned_pattern_partitions_.Count - 1].pPair2++;
                }
                else
                {
                    last_difficulty_type = prespawned_patterns_[i].pDifficulty;
                    prespawned_pattern_partitions_.Add(new Pair<EnemyPatternDifficulty, int>(last_difficulty_type, i));
                }

            }

            if (ambush_patterns_.Count > 0)
            {
                if (ambush_patterns_[0].pDifficulty == EnemyPatternDifficulty.Easy)
                {
                    last_difficulty_type = EnemyPatternDifficulty.Hard;
                }
                else
                {
                    last_difficulty_type = EnemyPatternDifficulty.Easy;
                }

                for (int i = 0; i < ambush_patterns_.Count; i++)
                {
                    if (ambush_patterns_[i].pDifficulty == last_difficulty_type)
                    {
                        ambush_pattern_partitions_[ambush_pattern_partitions_.Count - 1].pPair2++;
                    }
                    else
                    {
                        last_difficulty_type = ambush_patterns_[i].pDifficulty;
                        ambush_pattern_partitions_.Add(new Pair<EnemyPatternDifficulty, int>(last_difficulty_type, i));
                    }

                }
            }


        }

        void InitializeAuxilaryPatternLists()
        {
            ambush_patterns_ = new List<EnemySpawnPattern>();
            prespawned_patterns_ = new List<EnemySpawnPattern>();

            for (int i = 0; i < patterns_.Length; i++)
            {
                if (patterns_[i].pUsedForAmbush)
                    ambush_patterns_.Add(patterns_[i]);

                if (patterns_[i].pUsedForPrespawned)
                    prespawned_patterns_.Add(patterns_[i]);
            }

            // Sorting by the enum value makes each difficulty a contiguous run, which the
            // partitions and GetRandomPattern rely on.
            ambush_patterns_.Sort((EnemySpawnPattern p1, EnemySpawnPattern p2) => { return p1.pDifficulty.CompareTo(p2.pDifficulty); });
            prespawned_patterns_.Sort((EnemySpawnPattern p1, EnemySpawnPattern p2) => { return p1.pDifficulty.CompareTo(p2.pDifficulty); });
        }

        /// <summary>
        /// Picks a difficulty by cumulative weights in list order. Example: Easy 0.7 and Hard 0.3
        /// with a roll of 0.8 passes 0.7, reaches 1.0 and returns Hard; weights summing below the
        /// roll throw.
        /// </summary>
        EnemyPatternDifficulty GetRandomDifficulty()
        {
            float random_value = UnityEngine.Random.Range(0f, 1f);
            float chance_sum = 0;

            for (int i = 0; i < difficulty_chances_.Count; i++)
            {
                chance_sum += difficulty_chances_[i].pPair2;

                if (random_value <= chance_sum)
                {
                    return difficulty_chances_[i].pPair1;
                }
            }

            throw new Exception("The sum of dificulty chances doesn't reach rnd number: sum=" + chance_sum + " , rnd=" + random_value);
        }

        EnemySpawnPattern GetRandomPattern(bool is_ambush)
        {
            return GetRandomPattern(GetRandomDifficulty(), is_ambush);
        }

        EnemySpawnPattern GetRandomPattern(EnemyPatternDifficulty difficulty, bool is_ambush)
        {
            List<EnemySpawnPattern> pattern_list = is_ambush ? ambush_patterns_ : prespawned_patterns_;
            List<Pair<EnemyPatternDifficulty, int>> pattern_list_partitions = is_ambush ? ambush_pattern_partitions_ : prespawned_pattern_partitions_;

            int startIndex = 0;

            // startIndex holds the first index of the current run, one past the previous
            // partition's last index.
            for (int i = 0; i < pattern_list_partitions.Count; i++)
            {
                if (pattern_list_partitions[i].pPair1 == difficulty)
                {
                    // The int overload of Random.Range excludes its upper bound, so adding one
                    // makes the run's last pattern eligible. Example: partitions (Easy, 1) and
                    // (Hard, 2) with Hard give Range(2, 3), which returns index 2.
                    return pattern_list[UnityEngine.Random.Range(startIndex, pattern_list_partitions[i].pPair2 + 1)];
                }
                else
                {
                    startIndex = pattern_list_partitions[i].pPair2 + 1;
                }
            }

            // A null result makes LoadingData disable the area.
            LogUtility.Log("SMITH", "THERE IS NO SUITABLE PATTERN!!! (difficulty=" + difficulty + ", is_ambush=" + is_ambush + ")", LogTypeEnum.Warning);
            return null;
        }

        protected override void UnloadingData(SceneExitModeEnum exit_mode)
        {
            sSingleton = null;
        }
    }
}
