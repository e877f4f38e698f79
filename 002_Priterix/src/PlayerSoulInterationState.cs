/*
 * State for spending a soul on an interactable. Enter stores the interactable and its owner from
 * the event parameters. The first update plays SoulSacrifice and locks facing. The animation's
 * ANIMATION_BEHAVIOR1_START notification triggers the interaction and removes one soul from the
 * inventory. Exit re-enables pushing and unlocks facing.
 */
using ZenraRen;
using UnityEngine;
using Priterix.Animation;
using Priterix.Inventory;
using Priterix.Loot;
using Priterix.Player;
using Priterix.Objects;
using Priterix.Utilities;
using Priterix;

public class PlayerSoulInterationState : State {

	protected PlayerBase mPlayer;
	private InGameInteractibleComponent active_interactable_;
	private MonoBehaviour interaction_owner;

	#region Implemented abstract members of State

	public PlayerSoulInterationState ()
	{
	}

	public override void InitializeState ()
	{
		base.InitializeState ();
		mPlayer = pGameObjectTransform.GetComponent<PlayerBase>();
	}

	protected override void Enter (int event_code, object sender, params object[] event_parameters)
	{
		// The event parameters must hold the interactable at index 0 and its owning MonoBehaviour
		// at index 1; other types or fewer entries make these casts throw.
		active_interactable_ = (InGameInteractibleComponent)event_parameters[0];
		interaction_owner = (MonoBehaviour)event_parameters[1];
	}
	
	protected override void Exit (int event_code, object sender, params object[] event_parameters)
	{
		mPlayer.pPushComponent.pIsPushEnabled = true;
		mPlayer.mFaceFourDirectionComponent.Unlock();
	}
	
	protected override void BeforeFirstUpdate (int event_code, object sender, params object[] event_parameters)
	{
		mPlayer.pAnimation.Play("SoulSacrifice", FaceDirectionMode.None);
		mPlayer.mFaceFourDirectionComponent.Lock();
		PlayAdditionalAnimationIfApplicable();
	}
	
	protected override void Update ()
	{
	}
	
	protected override void LateUpdate ()
	{
	}
	
	public override void CheckNotification (object sender, params object[] notification_parameters)
	{
		Priterix_NotificationsEnum notification = (Priterix_NotificationsEnum)(int)notification_parameters[0];
		if(notification == Priterix_NotificationsEnum.ANIMATION_BEHAVIOR1_START) {
			active_interactable_.Interact(interaction_owner);
			// The soul is consumed only when this notification arrives, so leaving the state
			// before it keeps the item and skips the interaction.
			InventoryComponent.sSingleton.RemoveItem(LootStaticDataContainer.sSingleton.GetSoulInventoryAsset(), 1);
		}
	}

	protected virtual void PlayAdditionalAnimationIfApplicable() {
	}
	#endregion
}
