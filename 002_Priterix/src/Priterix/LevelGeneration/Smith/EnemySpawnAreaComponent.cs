/*
 * Spawns the enemies of one area and tracks them while they live. SmithPassDataLoader calls
 * Prepare with a pattern: a normal area spawns at once, while an ambush area enables its trigger
 * collider and spawns through EventHandler_OnTriggerEnter. Both Spawn overloads disable the
 * collider when they finish. Each enemy is placed at a random point around one of the
 * SmithSpawnAreaComponent circles in areas_, announced to subscribers, possibly made a champion,
 * and dropped from the list when its release callback fires.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using UnityEngine;
using Valrarel.Utilities;
using Valrarel.Handle;
using Priterix.Enemy;
using Priterix.Utilities;
using Priterix.LevelGeneration.Copenhagen;
using Priterix.UI;
using Priterix.Morta;
using Priterix.Champion;

namespace Priterix.LevelGeneration.Smith
{
    [RequireComponent(typeof(Collider2D))]
    public class EnemySpawnAreaComponent : MonoBehaviour
    {
        public delegate void EnemyCallback(EnemyBase enemy);

        /// <summary>
        /// Overwritten by SmithPassDataLoader before Prepare, and passed to RandomUtility.TryChance
        /// for each spawned enemy.
        /// </summary>
        [HideInInspector]
        public float champion_chance_ = 1;

        [SerializeField]
        private TagPointAsset spawning_tag_;

        [SerializeField]
        private float ambush_chance_ = 0;
        public float pAmbushChance { get { return ambush_chance_; } }

        [SerializeField]
        private List<SmithSpawnAreaComponent> areas_;

        private bool is_ambush_ = false;
        public bool pIsAmbush { get { return is_ambush_; } }

        private Transform transform_;
        private Transform pTransform
        {
            get
            {
                if (transform_ == null)
                {
                    transform_ = transform;
                }
                return transform_;
            }
        }

        /// <summary>
        /// Live enemies of this area; pEnemies is a ReadOnlyCollection wrapping this same list, so
        /// it reflects every addition and removal.
        /// </summary>
        private List<EnemyBase> enemies_;
        public ReadOnlyCollection<EnemyBase> pEnemies { get; private set; }

        public TagPointAsset pSpawningTag { get { return spawning_tag_; } }

        private Collider2D collider_;

        private event EnemyCallback onEnemySpawned;

        private EnemySpawnPattern pattern_;

        /// <summary>
        /// Set when a champion roll succeeds on an enemy that cannot be a champion; the next
        /// championable enemy spawned by this area then becomes the champion.
        /// </summary>
        private bool champion_in_queue_ = false;

        public void RegisterToEnemySpawn(EnemyCallback calback)
        {
            onEnemySpawned += calback;
        }

        public void UnregisterToEnemySpawn(EnemyCallback calback)
        {
            onEnemySpawned -= calback;
        }

        public void Disable()
        {
            collider_.enabled = false;
        }

        public void Prepare(EnemySpawnPattern pattern, bool is_ambush)
        {
            pattern_ = pattern;

            if (pattern_ == null)
            {
                Debug.LogError("Enemy pattern is null!");
            }

            is_ambush_ = is_ambush;

            if (pIsAmbush)
            {
                collider_.enabled = true;
            }
            else
            {
                Spawn(false);
            }
        }

        /// <summary>
        /// Spawns one enemy per given handle, then disables the trigger so an ambush cannot fire
        /// afterwards.
        /// </summary>
        public void Spawn(PrefabHandle[] enemy_handles, bool is_ambush)
        {
            for (int i = 0; i < enemy_handles.Length; i++)
            {
                SpawnEnemy(enemy_handles[i], is_ambush);
            }
            Disable();
        }

        public void Spawn(bool isAmbush)
        {
            for (int i = 0; i < pattern_.pSpawningObjects.Count; i++)
            {
                // The count is rolled once per pattern entry, and every enemy of that entry uses
                // the entry's prefab handle.
                int count = pattern_.pSpawningObjects[i].pCountRange.GetRandomInt();

                for (int j = 0; j < count; j++)
                {
                    PrefabHandleCountRangePair pair = pattern_.pSpawningObjects[i];

                    if(pair.pSpawningObjectHandle == null)
                    {
                        Debug.LogError("Some enemy prefabs are not set on '" + pattern_.name + "'", pattern_);
                    }

                    SpawnEnemy(pair.pSpawningObjectHandle, isAmbush);
                }
            }
            // Disabling the collider keeps a later trigger from spawning the pattern a second
            // time.
            Disable();
        }

        public void EventHandler_OnTriggerEnter(object sender, object parameters)
        {
            Spawn(true);
        }

        public void SpawnEnemy(IPrefabInstantiator handle, bool isAmbush)
        {
            EnemyBase enemy;
            
            // The prefab's preferred ambush distance shapes how far from the chosen area's centre
            // the enemy appears.
            Vector2 random_position = GetRandomPosition(handle.GetLightPrefab().GetComponent<EnemyBase>().pAmbushDistPref);

            if (!isAmbush)
            {
                enemy = handle.AcquireInstance(false).GetComponent<EnemyBase>();
                enemy.transform.position = random_position;
            }
            else
            {
                // Ambush enemies go through PriterixUtility.SpawnEnemyWithEffect at the same
                // rolled point, instead of a plain acquire and move.
                enemy = PriterixUtility.SpawnEnemyWithEffect(handle, random_position);
            }

            // On release this handler unhooks itself and removes the enemy, keeping pEnemies
            // limited to living enemies.
            enemy.OnReleaseCallback += RemoveEnemy;

            enemy.transform.parent = transform;

            // Subscribers run before champion setup and before the enemy joins enemies_, so
            // pEnemies does not yet contain it during the callback.
            RaiseOnEnemySpawned(enemy);

            Initialize_ChampionComponents(enemy);

            enemies_.Add(enemy);
        }

        void RemoveEnemy(EnemyBase enemy)
        {
            enemy.OnReleaseCallback -= RemoveEnemy;
            enemies_.Remove(enemy);
        }

        /// <summary>
        /// Example: a successful roll on a non-championable enemy queues the champion, and the next
        /// championable enemy takes it without rolling. While the flag is set, non-championable
        /// enemies still roll, which can only set it again.
        /// </summary>
        void Initialize_ChampionComponents(EnemyBase enemy)
        {

            if (champion_in_queue_ && enemy.pChampionable)
            {
                champion_in_queue_ = false;
                MakeEnemyChampion(enemy);
            }
            else if (RandomUtility.TryChance(champion_chance_))
            {

                if (enemy.pChampionable)
                {
                    MakeEnemyChampion(enemy);
                }
                else
                {
                    champion_in_queue_ = true;
                }

            }
        }

        void Awake()
        {
            collider_ = GetComponent<Collider2D>();
            enemies_ = new List<EnemyBase>();
            // Awake must run before Prepare or any Spawn, which rely on the collider and the list
            // set here.
            pEnemies = new ReadOnlyCollection<EnemyBase>(enemies_);
        }

        void OnValidate()
        {
            // Editor check that flags unassigned entries in areas_; at runtime GetRandomPosition
            // throws if it picks such an entry.
            bool is_some_area_null = false;

            for (int i = 0; i < areas_.Count; i++)
            {
                if (areas_[i] == null)
                {
                    is_some_area_null = true;
                    break;
                }
            }

            if (is_some_area_null)
                Debug.LogError(LogUtility.GetGameObjectFullName(gameObject) + " has some not set areas!", this);
        }

        Vector2 GetRandomPosition(Valrarel.RangeValue distance_pref)
        {
            SmithSpawnAreaComponent area = RandomUtility.GetRandomItem(areas_);

            if (area == null)
            {
                throw new Exception("One of areas in '" + LogUtility.GetComponentFullName(this) + "' is null!");
            }

            // A random offset within a circle of the area's radius, shaped by distance_pref, is
            // added to the area's world position.
            return (Vector2)area.transform.position + RandomUtility.GetRandomPositionInCircle(area.pRadius, distance_pref);
        }

        void RaiseOnEnemySpawned(EnemyBase enemy)
        {
            if (onEnemySpawned != null)
            {
                onEnemySpawned(enemy);
            }
        }

        /// <summary>
        /// Returns the spawning tag's gizmo colour, or red while no tag is assigned.
        /// </summary>
        Color GetColor()
        {
            if (spawning_tag_ == null)
            {
                return Color.red;
            }
            else
            {
                return spawning_tag_.pGizmoColor;
            }
        }

        /// <summary>
        /// Picks one champion set of the current chapter, weighted by the sets' chances. It then
        /// draws a power count from pPowerChances plus one, so with three entries index 0 gives one
        /// power and index 2 gives three. It applies the set's stat modifier and visuals, and calls
        /// UpdateChampionVisual last so the visual reflects the values just set.
        /// </summary>
        public static void MakeEnemyChampion(EnemyBase enemy)
        {
            var champion_container = ChampionStaticDataContainer.sSingleton;

            var chapter_powers = GetChapterPowers(champion_container);

            List<float> chances = new List<float>();
            foreach (var power_data in chapter_powers)
            {
                chances.Add(power_data.chance);
            }

            var chosen_set = chapter_powers[RandomUtility.GetRandomIndexByChanceList(chances)];

            var power_count = RandomUtility.GetRandomIndexByChanceList(champion_container.pPowerChances) + 1;
            for (int i = 0; i < power_count; i++)
            {
                PrefabHandle champion_power = RandomUtility.GetRandomItem(chosen_set.powers);
                enemy.AddChampionPower(champion_power);
            }

            enemy.AddChampionModifier(chosen_set.StatModifer);

            enemy.pChampionVisualEffect.pColor = chosen_set.color_;
            enemy.pChampionVisualEffect.pSkullSprite = chosen_set.skull_sprite_;
            enemy.pChampionVisualEffect.pSkullDestroyEffect = chosen_set.skull_destroy_vfx_;

            enemy.UpdateChampionVisual();
        }

        /// <summary>
        /// Scans the chapter pairs for the floor's place; returns null with an error log when none
        /// match.
        /// </summary>
        static List<ChampionData> GetChapterPowers(ChampionStaticDataContainer static_data)
        {
            var chapter = Matrix.sSinglton.pLevelDesignParameters.pFloorData.pPlace;

            for (int i = 0; i < static_data.ChapterChampionData.Count; i++)
            {
                if (static_data.ChapterChampionData[i].pPair1 == chapter)
                    return static_data.ChapterChampionData[i].pPair2;
            }

            Debug.LogError("NO CHAMPION POWER DATA FOR CHAPTER: " + chapter);
            return null;

        }


    }
}
