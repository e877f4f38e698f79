using ZenraRen;
using Valrarel.FMOD;
using Priterix.GameManager;
using Priterix.Inventory;
using Priterix.Loot;
using Priterix.Shrines;
using Priterix.Sound;

namespace Priterix.Tutorial
{
    /// <summary>
    /// A class that controls the tutorial shrine popup behavior.
    /// </summary>
    public class TutorialShrinePopupState : TutorialPopupState
    {
        /// <summary>
        /// Narration voice when player gain shrine effect.
        /// </summary>
        [ExposeField]
        private FMODEvent shrine_gain_narration_;
        /// <summary>
        /// Narration voice when player doesn't have enough soul for interaction.
        /// </summary>
        [ExposeField]
        private FMODEvent no_soul_narration_;
        /// <summary>
        /// Narration voice when player gain one soul.
        /// </summary>
        [ExposeField]
        private FMODEvent soul_gain_narration_;

        /// <summary>
        /// Called when the state is activated.
        /// </summary>
        /// <param name="event_code">HFSM code for this event.</param>
        /// <param name="sender">Object that triggered the event.</param>
        /// <param name="event_parameters">Parameters passed along with the event.</param>
        protected override void Enter(int event_code, object sender, params object[] event_parameters)
        {
            GameManagerComponent.sSingleton.GetPlayers(false)[0].pShrineEffectController.on_add_ += ShrineAdded_PlayerCallback;
            GameManagerComponent.sSingleton.GetPlayers(false)[0].pInteractionManager.OnSoulReuiredInteractionFailed += PInteractionManager_OnSoulReuiredInteractionFailed;
            InventoryComponent.sSingleton.RegisterOnChange(LootStaticDataContainer.sSingleton.pSoulInventoryAsset.pGUID, OnInventoryItemStateChanged);
            base.Enter(event_code, sender, event_parameters);
        }

        /// <summary>
        /// Event received when an interaction fails because the player lacks souls.
        /// </summary>
        private void PInteractionManager_OnSoulReuiredInteractionFailed()
        {
            NarrationVoiceManagerComponent.sSingleton.PlayNarrationVoice(no_soul_narration_.GetEventPath());
        }

        /// <summary>
        /// Event received callback when player gain shrine.
        /// </summary>
        private void ShrineAdded_PlayerCallback(ShrineEffect effect)
        {
            PushEvent((int)TutorialHFSMProjectSettings_EventsEnum.ESCAPE, this);
            PushEvent((int)TutorialHFSMProjectSettings_EventsEnum.CheckMartyre, this);
            NarrationVoiceManagerComponent.sSingleton.PlayNarrationVoice(shrine_gain_narration_.GetEventPath());
        }

        /// <summary>
        /// Event received callback when player gain a soul.
        /// </summary>
        private void OnInventoryItemStateChanged(InventoryComponent inventory, InventoryItemStateChangeEnum change, InventoryItemHandle item)
        {
            if (change == InventoryItemStateChangeEnum.Added && item.pGUID == LootStaticDataContainer.sSingleton.pSoulInventoryAsset.pGUID)
            {
                NarrationVoiceManagerComponent.sSingleton.PlayNarrationVoice(soul_gain_narration_.GetEventPath());
            }
        }

        /// <summary>
        /// Called right before exiting this state.
        /// </summary>
        /// <param name="event_code">HFSM code for this event.</param>
        /// <param name="sender">Object that triggered the event.</param>
        /// <param name="event_parameters">Parameters passed along with the event.</param>
        protected override void Exit(int event_code, object sender, params object[] event_parameters)
        {
            GameManagerComponent.sSingleton.GetPlayers(false)[0].pShrineEffectController.on_add_ -= ShrineAdded_PlayerCallback;
            GameManagerComponent.sSingleton.GetPlayers(false)[0].pInteractionManager.OnSoulReuiredInteractionFailed -= PInteractionManager_OnSoulReuiredInteractionFailed;
            InventoryComponent.sSingleton.UnregisterOnChange(LootStaticDataContainer.sSingleton.pSoulInventoryAsset.pGUID, OnInventoryItemStateChanged);
            base.Exit(event_code, sender, event_parameters);
        }
    }
}
