/*
 * Controls the cart defense aftermath scene. The old man sits, the kid is scared, the lama plays
 * Lama, and every EnemyBase under the scene is counted through die-state handlers. When Update
 * sees the count at zero, it offers interaction, switches the lama to Lama - Chill and sets the
 * music parameter. Interacting starts the stand-up animations; OldManStand then pays out loot, the
 * gift item and 100 XP, unlocks the doors, advances the event and plays the end narration.
 */
using Valrarel.Events;
using Valrarel.FMOD;
using UnityEngine;
using Priterix.Inventory;
using Priterix.Loot;
using Priterix.Morta;
using Priterix.Sound;
using Priterix.Utilities;
using Priterix.King;

namespace Priterix.SollaDor
{
    public class RefugeesDefenseReplacement : MonoBehaviour
    {

        [SerializeField]
        InGameInteractibleComponent interactible_component_;
        [SerializeField]
        LootDropperComponent loot_dropper_;
        [SerializeField]
        Animator old_man_animator_;
        [SerializeField]
        Animator kid_animator_;
        [SerializeField]
        Animator lama_;
        [SerializeField]
        SpriteRenderer exclemation_mark_;
        [SerializeField]
        Transform gift_position_;
        [SerializeField]
        Transform masher_position_;
        [SerializeField]
        Transform[] archer_positions_;

        /// <summary>
        /// Set by RefugeesCartDefenseData.ReplacementCallback through pGiftItem; Reward spawns an
        /// instance of it, so it must be assigned first.
        /// </summary>
        InventoryItemHandle gift_item_;


        RefugeesCartDefenseData event_;
        int enemy_counter_;
        Enemy.EnemyBase[] enemies_;

        public Transform pMasherPosition { get { return masher_position_; } }
        public Transform[] pArcherPosition { get { return archer_positions_; } }
        public InventoryItemHandle pGiftItem { get { return gift_item_; } set { gift_item_ = value; } }



        // Use this for initialization
        void Start()
        {
            old_man_animator_.Play("Old Man - Sit");
            kid_animator_.Play("Kid - Scared");
            lama_.Play("Lama");
            interactible_component_.gameObject.SetActive(true);
            interactible_component_.enabled = false;
            exclemation_mark_.gameObject.SetActive(false);
            // Collect all enemies and subscribe to their dies events
            enemies_ = GetComponentsInChildren<Enemy.EnemyBase>();
            // The cart defense data's OpenDoors, QuestDone and end narration drive the payout.
            event_ = RefugeesCartDefenseData.sSingleton;
            // Only enemies already under the scene when Start runs are counted, so the goblins
            // from ReplacementCallback must be parented before this.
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
            interactible_component_.enabled = true;
            exclemation_mark_.gameObject.SetActive(true);
            exclemation_mark_.enabled = true;
            lama_.Play("Lama - Chill");
            MusicManagerComponent.sSingleton.SetParameterValue(2, "ToEnd", 1f);
        }


        void OnInteract_EventHandler(System.Object sender, System.Object parameter)
        {
            old_man_animator_.Play("Old Man - Stand Up");
            kid_animator_.Play("Kid - Stand Up");
            // No payout happens here; the reward waits for OldManStand, after the stand-up
            // animations start.
            interactible_component_.enabled = false;
        }

        void OldManStand(System.Object sender, System.Object parameter)
        {
            old_man_animator_.Play("Old Man - Stand");
            Reward();
            // Read after Reward, so it follows the HFSM advance in QuestDone; an empty path plays
            // nothing.
            string EndNarration = event_.pEndNarration.GetEventPath();
            if (!string.IsNullOrEmpty(EndNarration))
            {
                NarrationVoiceManagerComponent.sSingleton.PlayNarrationVoice(EndNarration);
            }
        }

        void KidStand(System.Object sender, System.Object parameter)
        {
            kid_animator_.Play("Kid - Stand");

        }

        void Reward()
        {
            loot_dropper_.Drop(this, Vector2.down);

            // Spawned at gift_position_, apart from the loot dropper's drop.
            GameObject gift = gift_item_.AcquireInstance(false);
            gift.transform.position = gift_position_.position;

            ProfileDataComponent.sSingleton.ShareXPBetweenCurrentPlayers(100);

            exclemation_mark_.gameObject.SetActive(false);
            event_.OpenDoors();
            // The doors are unlocked before QuestDone moves the HFSM to its next state.
            event_.QuestDone();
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
                // Reset to 1 so OnEnemiesDead runs once. With a champion and two archers the count
                // goes 3, 2, 1, 0 and the next Update fires it.
                enemy_counter_ = 1;
            }
        }
    }
}
