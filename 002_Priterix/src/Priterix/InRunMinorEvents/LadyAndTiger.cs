/*
 * Table event that offers hidden outcomes through a set of keys: a chest reward, an enemy ambush
 * or blades. On acquisition, or at start in editor mode, each key gets a different outcome drawn
 * without replacement, and the first player is cached. Discovery starts a coroutine that waits
 * until that player is within 9 units vertically and then plays the opening animation. Keys and
 * animation events then call back into ActivateKeys, DisableUnselectedKeys and the outcome
 * methods. Ambush spawns a random enemy pattern in the room, while OpenReward and Reward turn off
 * the table's colliders and drop loot. Damage under this owner is reported as coming from an
 * event.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Valrarel;
using Priterix.Player;
using Priterix.Effect;
using Priterix.Utilities;
using Priterix.Sound;
using Priterix.LevelGeneration.Smith;
using FMODUnity;

namespace Priterix.InRunMinorEvents
{
    public class LadyAndTiger : MonoBehaviour, IDamageOwner
    {
        public enum LadyAndTigerRewards { Chest, Ambush, Blade, None }

        private static class AnimationNames
        {
            public static string open = "Opening";
            public static string idle = "Table Idle";
            public static string reward = "Lady Trigger";
            public static string tiger = "Tiger Trigger";
            public static string rewardOpen = "Reward";
        }

        [SerializeField]
        private List<LadyAndTigerKey> keys;
        /// <summary>
        /// Outcomes not yet given to a key; rebuilt on every AssignRewards call.
        /// </summary>
        private List<LadyAndTigerRewards> availableRewards;
        [SerializeField]
        private EnemySpawnPattern[] patterns_;
        [SerializeField]
        private Loot.LootDropperComponent loot; 
        [SerializeField]
        private Transform rewardPosition, layer_base_pivot_;
        [SerializeField]
        private Animator animator_;
        [SerializeField]
        private Collider2D[] physicColliders_;
        [SerializeField]
        private LadyAndTigerFMODEventHandler lady_and_tiger_fmod_event_handler_;

        [SerializeField]
        public Valrarel.FMOD.FMODEvent room_music_event_;

        private PlayerBase player_;

        private bool isFound;

        private void Start()
        {
            if (Priterix.GameManager.GameManagerComponent.sSingleton.pMode == Priterix.GameManager.GameModeEnum.EditorMode)
            {
                AssignRewards();
                // Caches the first entry of GetPlayers(false); the opening coroutine tracks only
                // this player.
                player_ = Priterix.GameManager.GameManagerComponent.sSingleton.GetPlayers(false)[0];
                OnDiscoveryChanged(this, true);
            }
        }

        private void Update()
        {
            if (isFound)
            {
            }
        }

        IEnumerator playOpenningAnimation()
        {
            // Only vertical distance counts. Example: with the table at y 5, a player at y 20
            // gives 15 and the coroutine keeps waiting, while a player at y 13 gives 8 and the
            // table opens.
            while(Mathf.Abs(player_.transform.position.y - transform.position.y) > 9)
            {
                yield return null;
            }
            animator_.Play(AnimationNames.open);
        }

        public void OnAcquired(object sender, object parameter)
        {
            AssignRewards();
            player_ = Priterix.GameManager.GameManagerComponent.sSingleton.GetPlayers(false)[0];
        }

        public void OnDiscoveryChanged(object sender, object parameter)
        {
            if (isActiveAndEnabled && (bool)parameter)
            {
                isFound = true;
                StartCoroutine(playOpenningAnimation());
            }
        }

        void OnBecomeInvisible()
        {
        }

        void OnBecomeVisible()
        {
        }

        void AssignRewards()
        {
            availableRewards = new List<LadyAndTigerRewards>() { LadyAndTigerRewards.Ambush, LadyAndTigerRewards.Blade, LadyAndTigerRewards.Chest };
            for(int i = 0;i < keys.Count;i++)
            {
                // Drawing and then removing each outcome gives every key a different one; with
                // three keys the pick range shrinks from 3 to 2 to 1.
                LadyAndTigerRewards reward = availableRewards[UnityEngine.Random.Range(0, availableRewards.Count)];
                keys[i].assignReward(reward, this);
                availableRewards.Remove(reward);
            }
        }

        public void ActivateKeys() {
            for (int i = 0; i < keys.Count; i++)
            {
                keys[i].Activate();
            }
        }

        public void ActivationOver() {
            // Starts the reward loop sound and returns the table to its idle animation.
            lady_and_tiger_fmod_event_handler_.FMODEvent_RewardLoop();
            animator_.Play(AnimationNames.idle);
        }

        public void DisableUnselectedKeys(LadyAndTigerKey key)
        {
            for (int i = 0; i < keys.Count; i++)
            {
                // Every key except the chosen one is disabled, so only one outcome can play out.
                if (keys[i] != key)
                    keys[i].DisableKey();
            }
        }

        public void TriggerBlades()
        {
            animator_.Play(AnimationNames.tiger);
        }

        public void Ambush()
        {
            // Ambush plays the same tiger animation as the blades, then spawns enemies in the
            // spawn area of the room that holds the table.
            animator_.Play(AnimationNames.tiger);
            EnemySpawnAreaComponent spawnArea = Architect.GetRoomByParent(this).GetComponentInChildren<EnemySpawnAreaComponent>();
            // champion_chance_ is set before Prepare so that the prepared wave uses it.
            spawnArea.champion_chance_ = 0.05f;
            // One pattern from patterns_ is chosen uniformly, prepared and then spawned straight
            // away.
            spawnArea.Prepare(patterns_[UnityEngine.Random.Range(0, patterns_.Length)], true);
            spawnArea.Spawn(true);
        }

        public void OpenReward()
        {
            animator_.Play(AnimationNames.rewardOpen);
            // Null entries in physicColliders_ are skipped; every assigned collider is disabled
            // when the reward opens.
            for (int i = 0; i < physicColliders_.Length; i++)
            {
                if (physicColliders_[i] != null)
                    physicColliders_[i].enabled = false;
            }
        }

        public void Reward()
        {
            // Drops the loot with a zero offset.
            loot.Drop(this, Vector2.zero);
        }

        public void SummonReward()
        {
            animator_.Play(AnimationNames.reward);
        }

        /// <summary>
        /// Damage owned by this table is reported in the Event category, unlike the hazards, which
        /// report Hazard.
        /// </summary>
        public Priterix.Effect.DamageOwnerCategoryEnum GetOwnerType() {
            return Effect.DamageOwnerCategoryEnum.Event;
        }

        public MonoBehaviour GetMainComponent() {
            return this;
        }
    }
}
