/*
 * Runs a memory puzzle where the player must press keys in the order of their hidden indices 1 to
 * 4. AssignRewards deals each key a distinct index with its matching symbol, and each press goes
 * through the key to CorrectSequence or WrongSequnece. Four correct presses in a row lead to
 * SummonReward. A wrong press resets progress to 1, disables the other keys and spawns an enemy
 * wave; deaths are counted until the last one reactivates every key. Outside editor mode
 * OnAcquired must run first, since it assigns the indices and the player.
 */
using Plugins.Physics;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Priterix.Common;
using Priterix.Effect;
using Priterix.Enemy;
using Priterix.GameManager;
using Priterix.LevelGeneration;
using Priterix.Loot;
using Priterix.Player;
using Priterix.Sound;
using Priterix.Stat;
using Priterix.Utilities;
using Valrarel.FMOD;

namespace Priterix.InRunMinorEvents
{
    public class SequencePuzzle : MonoBehaviour, IDamageOwner
    {
        [SerializeField]
        private List<SequencePuzzleKey> keys = null;

        /// <summary>
        /// Refilled on every AssignRewards call and drained as indices are dealt, so no two keys
        /// share one.
        /// </summary>
        private List<int> availableIndecies = new List<int>() { 1, 2, 3, 4 };

        private static class AnimationNames
        {
            public static string open = "Opening";
            public static string idle = "Table Idle";
            public static string reward = "Lady Trigger";
            public static string tiger = "Tiger Trigger";
            public static string rewardOpen = "Reward";
        }

        /// <summary>
        /// Slot i - 1 holds the symbol for index i, so both arrays need at least four entries.
        /// </summary>
        [SerializeField]
        private Sprite[] symbolsInOrder = new Sprite[4];
        [SerializeField]
        private Sprite[] symbolsGlowInOrder = new Sprite[4];

        [SerializeField]
        private LevelGeneration.Smith.EnemySpawnPattern[] patterns_ = null;

        [SerializeField]
        private float champion_chance_ = 0.05f;

        [SerializeField]
        private LootDropperComponent loot = null;

        [SerializeField]
        private Transform rewardPosition = null;

        [SerializeField]
        private Transform layer_base_pivot_ = null;

        [SerializeField]
        private Animator animator_ = null;
        

        [SerializeField]
        private Collider2D[] physicColliders_ = null;

        [SerializeField]
        private LadyAndTigerFMODEventHandler lady_and_tiger_fmod_event_handler_ = null;

        [SerializeField]
        public FMODEvent room_music_event_;

        private Player.PlayerBase player_;

        private bool isFound = false;

        /// <summary>
        /// One-based; a key is correct when its assigned index equals this value.
        /// </summary>
        private int nextIndexToFind = 1;

        private bool rewardIsFound_ = false;
        public bool RewardIsFound { get { return rewardIsFound_; } }

        /// <summary>
        /// Counts enemies from the current wave that are still alive; raised in the spawn callback
        /// and lowered when each enters its die state.
        /// </summary>
        private int spawned_enemy_count_ = 0;

        // -------------------------------------------------------------------------
        public int GetNextIndexToFind() { return nextIndexToFind; }

        private void Start()
        {

            // Editor mode skips OnAcquired, so setup, the first player and discovery are all done
            // here.
            if (GameManagerComponent.sSingleton.pMode == GameModeEnum.EditorMode)
            {
                AssignRewards();
                player_ = GameManagerComponent.sSingleton.GetPlayers()[0];
                OnDiscoveryChanged(this, true);
            }
        }

        // -------------------------------------------------------------------------

        private void Update()
        {

        }


        // -------------------------------------------------------------------------

        IEnumerator playOpenningAnimation()
        {
            // Waits frame by frame until the player is within 9 units vertically, ignoring
            // horizontal distance. With the player at y 20 and the puzzle at y 5 the gap is 15, so
            // it keeps waiting.
            while (Mathf.Abs(player_.transform.position.y - this.transform.position.y) > 9f)
            {
                yield return null;
            }

            animator_.Play(AnimationNames.open);
        }

        public void OnAcquired(object sender, object parameter)
        {
            AssignRewards();
            player_ = GameManagerComponent.sSingleton.GetPlayers()[0];
            rewardIsFound_ = false;
        }
        public void OnDiscoveryChanged(object sender, object parameter)
        {
            // The parameter is unboxed to bool, and the coroutine only starts while this component
            // is active and enabled.
            if (isActiveAndEnabled && (bool)parameter)
            {
                isFound = true;
                StartCoroutine(playOpenningAnimation());
            }
        }

        // -------------------------------------------------------------------------

        private void AssignRewards()
        {
            availableIndecies = new List<int>() { 1, 2, 3, 4 };
            for (int i = 0; i < keys.Count; i++)
            {
                // Random.Range with integers excludes the upper bound, so any remaining entry can
                // be picked. For example, drawing position 2 from {1, 2, 3, 4} deals index 3 and
                // leaves {1, 2, 4}. With more than four keys the pool empties, and the next pick
                // indexes an empty list and throws.
                int index = availableIndecies[Random.Range(0, availableIndecies.Count)];
                keys[i].assignReward(index, this, symbolsInOrder[index - 1], symbolsGlowInOrder[index - 1]);
                availableIndecies.Remove(index);
            }

            nextIndexToFind = 1;
        }

        public void ActivateKeys()
        {
            for (int i = 0; i < keys.Count; i++)
            { 
                keys[i].Activate();
            }
        }

        public void ActivationOver()
        {
            lady_and_tiger_fmod_event_handler_.FMODEvent_RewardLoop();
            animator_.Play(AnimationNames.idle);
        }

        public void DisableUnselectedKeys(LadyAndTigerKey key)
        {
            for (int i = 0; i < keys.Count; i++)
            { 
                if (keys[i] != key)
                {
                    keys[i].DisableKey();
                }
            }
        }

        public void WrongSequnece(SequencePuzzleKey failedKey)
        {
            animator_.Play(AnimationNames.tiger);
            LevelGeneration.Smith.EnemySpawnAreaComponent enemyArea = Architect.GetRoomByParent(this).GetComponentInChildren<LevelGeneration.Smith.EnemySpawnAreaComponent>();
            enemyArea.RegisterToEnemySpawn((enemy) =>
            {
                spawned_enemy_count_++;
                enemy.OnEnteredDieState += SpawnedEnemies_OnEnteredDieState;
                // A multiplying modifier of 0 leaves these enemies with no death XP reward.
                enemy.pStatsComponent.AddModifier(new StatEnumModifier(StatEnum.DeathXPReward, new Valrarel.Data.StatModifier(Valrarel.Data.StatModifierType.Multiplying, 0.0f)));
            });
            enemyArea.champion_chance_ = champion_chance_;
            // patterns_ needs at least one entry; a random one is chosen for each wave.
            enemyArea.Prepare(patterns_[Random.Range(0, patterns_.Length)], true);
            enemyArea.Spawn(true);


            nextIndexToFind = 1;
            // Keys already solved had their selection cleared, so ResetKey disables them along
            // with the untouched ones; the failed key is skipped.
            for (int i = 0; i < keys.Count; i++)
            { 
                if (keys[i] != failedKey)
                {
                    keys[i].ResetKey();
                }
            }

        }

        private void SpawnedEnemies_OnEnteredDieState(EnemyBase enemy)
        {
            --spawned_enemy_count_;
            // Unsubscribing means each enemy is counted down only once.
            enemy.OnEnteredDieState -= SpawnedEnemies_OnEnteredDieState;
            if (spawned_enemy_count_ <= 0)
            {
                // if there is no more enemy in this puzzle, activate the puzzle keys.
                ActivateKeys();
            }
        }



        public void CorrectSequence()
        {
            nextIndexToFind++;

            // From 4, a correct press makes it 5, which is past the last index and summons the
            // reward.
            if (nextIndexToFind > 4)
            {
                SummonReward();
            }

        }

        public void OpenReward()
        {
            animator_.Play(AnimationNames.rewardOpen);
            foreach (var item in physicColliders_)
            {
                item.enabled = false;
            }
        }

        public void Reward()
        {
            loot.Drop(this, Vector2.zero);
        }

        public void SummonReward()
        {
            animator_.Play(AnimationNames.reward);
            // Exposed through RewardIsFound and cleared again in OnAcquired.
            rewardIsFound_ = true;
        }


        /// <summary>
        /// Reports this puzzle to the damage system as an Event-category owner, with itself as the
        /// main component.
        /// </summary>
        public DamageOwnerCategoryEnum GetOwnerType()
        {
            return DamageOwnerCategoryEnum.Event;
        }

        public MonoBehaviour GetMainComponent()
        {
            return this;
        }
    }
}
