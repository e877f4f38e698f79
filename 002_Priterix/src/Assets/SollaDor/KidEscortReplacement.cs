/*
 * Pays out the kid escort scene. Start enables the interactible, shows the exclamation mark,
 * caches the escort event singleton and plays the mother's HoldSon animation. Interacting switches
 * the interactible off and runs Reward. Reward drops loot downward, shares 200 XP among the
 * current players, hides the marker and tells the event the quest is done. Trigger enter hides the
 * marker and trigger exit shows it again.
 */
using Valrarel.Events;
using Valrarel.FMOD;
using UnityEngine;
using Priterix.LevelGeneration;
using Priterix.Loot;
using Priterix.Morta;
using Priterix.SollaDor;
using Priterix.Utilities;
using Priterix.King;

namespace Assets.SollaDor
{
    class KidEscortReplacement : MonoBehaviour
    {

        [SerializeField]
        private Animator mother_;
        [SerializeField]
        InGameInteractibleComponent interactible_component_;
        [SerializeField]
        LootDropperComponent loot_dropper_;
        [SerializeField]
        SpriteRenderer exclemation_mark_;

        RefugeeKidEscortProceduralEvent event_;

        // Use this for initialization
        void Start()
        {
            interactible_component_.enabled = true;
            exclemation_mark_.gameObject.SetActive(true);
            exclemation_mark_.enabled=true;
            // Reward calls QuestDone on this cached reference, so the escort event must already
            // exist when Start runs.
            event_ = RefugeeKidEscortProceduralEvent.sSingleton;
            mother_.Play("HoldSon");
        }

        void OnInteract_EventHandler(System.Object sender, System.Object parameter)
        {
            interactible_component_.enabled = false;
            Reward();
        }


        void Reward()
        {
            loot_dropper_.Drop(this, Vector2.down);
            ProfileDataComponent.sSingleton.ShareXPBetweenCurrentPlayers(200);
            exclemation_mark_.gameObject.SetActive(false);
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


    }
}
