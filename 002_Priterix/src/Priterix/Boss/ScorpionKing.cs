/*
 * Holds the Scorpion King boss's configured weapons, prefab handles and timing ranges behind
 * read-only properties, and tracks the live objects it spawns: poison orbs, sand holes, eggs and
 * phase-two babies. Eggs and babies leave their lists through die events subscribed when they are
 * added. Orbs are released to the pool by index or all at once, and sand holes are released
 * together after a fixed delay. The boss's death ends the level with a chapter-cleared message,
 * and is_first_time_ is true from component acquisition until release.
 */
using System.Collections;
using System.Collections.Generic;
using Valrarel;
using Valrarel.Data;
using Valrarel.Pool;
using Valrarel.Utilities;
using UnityEngine;
using Priterix.Enemy;
using Priterix.Effect;
using Priterix.Loot;
using Priterix.Weapon;
using Priterix.LevelGeneration;
using Priterix.GameManager;


namespace Priterix.Boss
{
    public class ScorpionKing : Boss
    {
        [SerializeField] private RangeValue m_minimum_distance_;
        [SerializeField] private CircleWeaponComponent m_tailSweepMeleeWeapon;
        [SerializeField] private CircleWeaponComponent m_underGroundJumpMeleeWeapon;
        [SerializeField] private RangeWeaponComponent m_firstPoisonOrbsRangeWeapon;
        [SerializeField] private RangeWeaponComponent m_secondPoisonOrbsRangeWeapon;
        [SerializeField] private Valrarel.Handle.PrefabHandle m_poison_orb_;
        [SerializeField] private Valrarel.Handle.PrefabHandle m_egg;
        [SerializeField] private RangeValue egg_spawn_time_;
        [SerializeField] private Valrarel.Handle.PrefabHandle egg_throw_effect_;
        [SerializeField] private Valrarel.Handle.PrefabHandle baby_scorpion_;
        [SerializeField] private Valrarel.Handle.PrefabHandle m_sandHole_;
        [SerializeField] private Valrarel.Handle.PrefabHandle m_poison_pool_;
        [SerializeField] private StatAssetBase poison_pool_damage_;
        [SerializeField] private float sandhole_life_time_;
        [SerializeField] private List<Transform> m_poisonOrbsPos;
        [SerializeField] private Valrarel.Handle.PrefabHandle m_stinger_;

        public RangeValue pMinimumDistance { get { return m_minimum_distance_; } }
        /// <summary>
        /// Set true in AcquireComponentsEverytime and false in OnReleasing.
        /// </summary>
        public bool is_first_time_ { get; set; }
        public bool melee_atacked_ { get; set; }
        public CircleWeaponComponent pTailSweepMeleeWeapon { get { return m_tailSweepMeleeWeapon; } }
        public CircleWeaponComponent pUnderGroundJumpMeleeWeapon { get { return m_underGroundJumpMeleeWeapon; } }
        public RangeWeaponComponent pFirstPoisonOrbsRangeWeapon { get { return m_firstPoisonOrbsRangeWeapon; } }
        public RangeWeaponComponent pSecondPoisonOrbsRangeWeapon { get { return m_secondPoisonOrbsRangeWeapon; } }
        public Valrarel.Handle.PrefabHandle pPoisonOrb { get { return m_poison_orb_; } }
        public Valrarel.Handle.PrefabHandle pEgg { get { return m_egg; } }
        public Valrarel.Handle.PrefabHandle pEggThrowEffect { get { return egg_throw_effect_; } }
        /// <summary>
        /// These lists are created in Awake, so they are null until Awake has run.
        /// </summary>
        public List<GameObject> orbs_ { get; set; }
        public List<GameObject> sandholes_ { get; set; }
        public List<ScorpionEgg> eggs_ { get; set; }
        public List<EnemyBase> babies_ { get; set; }
        public Valrarel.Handle.PrefabHandle pSandHole { get { return m_sandHole_; } }
        public Valrarel.Handle.PrefabHandle pPoisonPool { get { return m_poison_pool_; } }
        public StatAssetBase pPoisonPoolDamage { get { return poison_pool_damage_; } }
        public List<Transform> pPoisonOrbsPoint { get { return m_poisonOrbsPos; } }
        public Valrarel.Handle.PrefabHandle pStinger { get { return m_stinger_; } }

        void Awake()
        {
            orbs_ = new List<GameObject>();
            sandholes_ = new List<GameObject>();
            eggs_ = new List<ScorpionEgg>();
            babies_ = new List<EnemyBase>();
        }

        public override void EnteredDeadState()
        {
            base.EnteredDeadState();
            // Runs the base death handling first, then reports the level finished with the
            // chapter-cleared message.
            GameFlowInterface.Scenes.Playing.LevelFinished(ConstValues.SessionEndMessages.GetChapterClearedMessage(), false);
        }




        protected override void OnReleasing()
        {
            base.OnReleasing();
            is_first_time_ = false;
        }

        /// <summary>
        /// Tracks the egg and gives it a random spawn time from egg_spawn_time_. Each handler is
        /// removed before it is added, so adding the same egg again never attaches it twice. The
        /// list has no duplicate check, though.
        /// </summary>
        public void AddEgg(ScorpionEgg scorpion_egg)
        {
            eggs_.Add(scorpion_egg);
            scorpion_egg.pSpawnTime = egg_spawn_time_.GetRandomFloat();
            scorpion_egg.EggOnDie -= Scorpion_egg_on_die_;
            scorpion_egg.EggOnDie += Scorpion_egg_on_die_;

            scorpion_egg.OnScorpionDie -= ScorpionKing_EggOnSpawnedDied;
            scorpion_egg.OnScorpionDie += ScorpionKing_EggOnSpawnedDied;
        }

        /// <summary>
        /// Either of the egg's two events removes it from eggs_. Each handler unsubscribes only
        /// itself, so the other subscription stays until its own event fires.
        /// </summary>
        private void Scorpion_egg_on_die_(ScorpionEgg scorpion_egg)
        {
            eggs_.Remove(scorpion_egg);
            scorpion_egg.EggOnDie -= Scorpion_egg_on_die_;
        }

        /// <summary>
        /// Asks each egg currently in eggs_ to spawn its scorpion.
        /// </summary>
        public void SpawnBabyScorpion()
        {
            for (int i = 0; i < eggs_.Count; i++)
            {
                eggs_[i].SpawnScorpion();
            }
        }
        /// <summary>
        /// Places up to count babies, each on a different random tile from the caller's list, which
        /// is consumed as it goes. If the tiles run out first, it logs a warning and stops early,
        /// so fewer than count may spawn.
        /// </summary>
        public void SpawnBabiesPhase2(int count, List<Tile> tiles)
        {
            for (int i = 0; i < count; i++)
            {
                if (tiles.Count == 0)
                {
                    Debug.LogWarning("No more tiles around player");
                    break;
                }
                var tileToSpawn = tiles.GetRandomItem();
                Vector3 baby_spawnPos = tileToSpawn.transform.position;
                // Random.value - 0.5 lies in [-0.5, 0.5], and doubling gives an offset of up to
                // one unit each way. For example, a value of 0.75 gives +0.5.
                Vector2 babyPos = (Vector2)baby_spawnPos + new Vector2(Random.value - 0.5f, Random.value - 0.5f) * 2;
                // Removing the tile keeps two babies off the same tile, and it also shrinks the
                // list the caller passed in.
                tiles.Remove(tileToSpawn);

                EnemyBase babyScorpion = baby_scorpion_.AcquireInstance().GetComponent<EnemyBase>();
                babyScorpion.transform.position = babyPos;
                babyScorpion.pIsSpawned = true;
                babies_.Add(babyScorpion);
                // Unsubscribing first keeps a reused instance from getting the handler twice.
                babyScorpion.OnEnteredDieState -= Phase2BabyScorpion_OnEnteredDieState;
                babyScorpion.OnEnteredDieState += Phase2BabyScorpion_OnEnteredDieState;
            }
        }
        void Phase2BabyScorpion_OnEnteredDieState(EnemyBase enemy)
        {
            this.babies_.Remove(enemy);
            enemy.OnEnteredDieState -= Phase2BabyScorpion_OnEnteredDieState;
        }
        private void ScorpionKing_EggOnSpawnedDied(ScorpionEgg scorpion_egg)
        {
            eggs_.Remove(scorpion_egg);
            scorpion_egg.OnScorpionDie -= ScorpionKing_EggOnSpawnedDied;
        }
        protected override void AcquireComponentsEverytime()
        {
            base.AcquireComponentsEverytime();
            is_first_time_ = true;
        }


        /// <summary>
        /// The index must be valid for orbs_. The object is released to the pool before it leaves
        /// the list.
        /// </summary>
        public void RemoveOrb(int index)
        {
            ObjectPool.sSingleton.ReleaseInstance(orbs_[index]);
            orbs_.Remove(orbs_[index]);
        }
        /// <summary>
        /// Releases from the front until the list is empty, so the final Clear finds nothing left.
        /// </summary>
        public void RemoveAllOrbs()
        {
            while (orbs_.Count > 0)
            {
                ObjectPool.sSingleton.ReleaseInstance(orbs_[0]);
                orbs_.Remove(orbs_[0]);
            }
            orbs_.Clear();
        }
        /// <summary>
        /// Each call starts its own timer. When a timer expires, it releases every sand hole in the
        /// list at that moment, including ones added after the call, so a later timer may find the
        /// list already empty.
        /// </summary>
        public void SanholeSpawned()
        {
            StartCoroutine(SandholDestroy());
        }
        private IEnumerator SandholDestroy()
        {
            // WaitForSeconds counts Unity's scaled time, not the Time.pEnemy clock used elsewhere.
            yield return new WaitForSeconds(sandhole_life_time_);
            for (int i = 0; i < sandholes_.Count; i++)
            {
                ObjectPool.sSingleton.ReleaseInstance(sandholes_[i]);
            }
            sandholes_.Clear();
            yield return null;
        }

        /// <summary>
        /// Expects pFMODEventHandler to be a ScorpionKingFMODEventHandler and plays the hit voice
        /// after the base hit handling.
        /// </summary>
        protected override void OnHitAndDie(MonoBehaviour damagedComponent, DamageEffect damage_effect, float applyedDamagePoint)
        {
            base.OnHitAndDie(damagedComponent, damage_effect, applyedDamagePoint);
            (pFMODEventHandler as ScorpionKingFMODEventHandler).FMODEvent_ScorpionKingHitVoice();
        }
    }
}
