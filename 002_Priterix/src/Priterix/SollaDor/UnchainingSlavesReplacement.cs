/*
 * Runs the freeing-the-slaves encounter on the replacement object. Start puts both Animators in
 * their waiting clips, hides the exclamation mark, keeps interaction disabled, and counts child
 * EnemyBase components. The count drops by one on each die-state event, and Update calls
 * OnEnemiesDead when it reaches zero. After that the player can interact to start the unchain
 * animations. Animation_SlavesUnchained then grants the reward, unlocks the doors, advances the
 * quest and plays the end narration.
 */
using Priterix.Enemy;
using UnityEngine;
using Priterix.Inventory;
using Priterix.King;
using Priterix.Loot;
using Priterix.Utilities;

namespace Priterix.SollaDor
{
  public class UnchainingSlavesReplacement : MonoBehaviour
  {
    [SerializeField]
    private Animator slaves_;
    [SerializeField]
    private Animator old_slave_;
    [SerializeField]
    private InGameInteractibleComponent interactible_component_;
    [SerializeField]
    private LootDropperComponent loot_dropper_;
    [SerializeField]
    private SpriteRenderer exclemation_mark_;
    [SerializeField]
    private Transform gift_position_;
    [SerializeField]
    private Transform ghost_position_;
    [SerializeField]
    private Transform[] spear_positions_;

    public Transform pGhostPosition { get { return ghost_position_; } }
    public Transform[] pSpearPosition { get { return spear_positions_; } }

    private InventoryItemHandle gift_item_;
    public InventoryItemHandle pGiftItem
    {
      get { return gift_item_; }
      set { gift_item_ = value; }
    }

    private UnchainingSlavesData event_;
    private int enemy_counter_;
    private EnemyBase[] enemies_;

    private void Start()
    {
      slaves_.Play("Slaves-WaitingForUnchaining");

      old_slave_.Play("OldSlave-WaitToBeFree");
      interactible_component_.gameObject.SetActive(true);
      interactible_component_.enabled = false;
      exclemation_mark_.gameObject.SetActive(false);
      enemies_ = GetComponentsInChildren<EnemyBase>();
      // Taken from the singleton set by UnchainingSlavesData.Initialize, which must have run
      // before Start or Reward will fail.
      event_ = UnchainingSlavesData.sSingleton;
      // With no child enemies the counter starts at 0, so the first Update already enables
      // interaction.
      enemy_counter_ = enemies_.Length;

      for (int i = 0; i < enemies_.Length; i++)
        enemies_[i].OnEnteredDieState += Enemy_OnEnteredDieState;
    }

    private void Enemy_OnEnteredDieState(EnemyBase enemy)
    {
      enemy_counter_--;
    }

    private void OnEnemiesDead()
    {
      interactible_component_.enabled = true;
      // The mark shows only while its GameObject is active and its renderer is enabled. The
      // trigger handlers toggle only the renderer, so they have no visible effect before this line
      // or after Reward deactivates the object.
      exclemation_mark_.gameObject.SetActive(true);
      exclemation_mark_.enabled = true;
      MusicManagerComponent.sSingleton.SetParameterValue(2, "ToEnd", 1f);
    }

    private void OnInteract_EventHandler(object sender, object parameter)
    {
      slaves_.Play("Slaves-Unchain");
      old_slave_.Play("OldSlave-ThankingPlayer");
      interactible_component_.enabled = false;
    }

    private void Animation_SlavesUnchained(object sender, object parameter)
    {
      Reward();

      string evnet_path = event_.pEndNarration.GetEventPath();
      // Narration plays only when the end narration has a non-empty event path.
      if (!string.IsNullOrEmpty(evnet_path))
        Sound.NarrationVoiceManagerComponent.sSingleton.PlayNarrationVoice(evnet_path);
    }

    private void Reward()
    {
      loot_dropper_.Drop(this, Vector2.down);
      ProfileDataComponent.sSingleton.ShareXPBetweenCurrentPlayers(200);
      exclemation_mark_.gameObject.SetActive(false);
      event_.OpenDoors();
      event_.QuestDone();
    }

    private void OnTriggerEnter_EventHandler(object sender, object paramete)
    {
      exclemation_mark_.enabled = false;
    }

    private void OnTriggerExit_EventHandler(object sender, object paramete)
    {
      exclemation_mark_.enabled = true;
    }

    private void Update()
    {
      if (enemy_counter_ <= 0)
      {
        OnEnemiesDead();
        // Setting the counter to 1 stops this from firing again next frame. For example, with 3
        // enemies the count goes 3, 2, 1, 0, this fires once, and the counter then sits at 1.
        enemy_counter_ = 1;
      }
    }
  }
}
