/*
 * Controls the aftermath scene that replaces the raid cutscene. The husband plays dead, the
 * interactible is active but disabled, and every EnemyBase under the scene is counted and watched.
 * Each die-state event lowers the count; when Update sees zero, it sets the raid to Victory and
 * offers interaction with the exclamation mark. Interacting pays out loot and 100 XP, marks the
 * raid QuestDone, unlocks the doors through the raid event and plays its end narration when one is
 * set.
 */
using Valrarel.Events;
using Valrarel.FMOD;
using UnityEngine;
using Priterix.GameManager;
using Priterix.LevelGeneration;
using Priterix.Loot;
using Priterix.Morta;
using Priterix.Sound;
using Priterix.Utilities;
using Priterix.King;

namespace Priterix.SollaDor
{
    public class RefugeesRaidReplacement : MonoBehaviour
    {

        [SerializeField]
        Animator husband_;
        [SerializeField]
        InGameInteractibleComponent interactible_component_;
        [SerializeField]
        LootDropperComponent loot_dropper_;
        [SerializeField]
        SpriteRenderer exclemation_mark_;
        [SerializeField]
        Transform[] archer_positions_;


        RefugeesCampRaidProceduralEvent event_;
        int enemy_counter_;
        Enemy.EnemyBase[] enemies_;

        public Transform[] pArcherPosition { get { return archer_positions_; } }

        // Use this for initialization
        void Start()
        {
            interactible_component_.gameObject.SetActive(true);
            interactible_component_.enabled = false;
            exclemation_mark_.gameObject.SetActive(false);
            husband_.Play("Husband - Dead");
            // Collect all enemies and subscribe to their dies events
            enemies_ = GetComponentsInChildren<Enemy.EnemyBase>();
            event_ = RefugeesCampRaidProceduralEvent.sSingleton;
            // Only enemies already parented under this scene when Start runs are counted; enemies
            // added later are not tracked.
            enemy_counter_ = enemies_.Length;
            for (int i = 0; i < enemies_.Length; ++i)
            {
                enemies_[i].OnEnteredDieState += Enemy_OnEnteredDieState;
            }
        }

        private void Enemy_OnEnteredDieState(Enemy.EnemyBase enemy)
        {
            enemy_counter_--;
        }

        private void OnEnemiesDead()
        {
            event_.SetState(RefugeesCampRaidEventStateEnum.Victory);
            interactible_component_.enabled = true;
            exclemation_mark_.gameObject.SetActive(true);
            exclemation_mark_.enabled = true;
        }


        void OnInteract_EventHandler(System.Object sender, System.Object parameter)
        {
            interactible_component_.enabled = false;
            Reward();
            // Read after Reward, so the narration path comes from the event after QuestDone; an
            // empty path plays nothing.
            string EndNarration = event_.pEndNarration.GetEventPath();
            if (!string.IsNullOrEmpty(EndNarration))
            {
                NarrationVoiceManagerComponent.sSingleton.PlayNarrationVoice(EndNarration);
            }
        }

        void Reward()
        {
            loot_dropper_.Drop(this, Vector2.down);
            ProfileDataComponent.sSingleton.ShareXPBetweenCurrentPlayers(100);
            // The QuestDone state is set before OpenDoors and before event_.QuestDone, which saves
            // the record and unloads the event.
            event_.SetState(RefugeesCampRaidEventStateEnum.QuestDone);
            event_.OpenDoors();
            exclemation_mark_.gameObject.SetActive(false);
            event_.QuestDone();
            MusicManagerComponent.sSingleton.SetParameterValue(2, "ToEnd", 1f);
        }


        void OnTriggerEnter_EventHandler(object sender, object paramete)
        {
            exclemation_mark_.enabled = false;
        }

        void OnTriggerExit_EventHandler(object sender, object paramete)
        {
            exclemation_mark_.enabled = true;
        }

        private void Update()
        {
            if (enemy_counter_ <= 0)
            {
                OnEnemiesDead();
                // Reset to 1 so OnEnemiesDead runs once. With three archers the count goes 3, 2,
                // 1, 0 and the next Update fires it; with no enemies it fires on the first Update.
                enemy_counter_ = 1;
            }
        }
    }
}
