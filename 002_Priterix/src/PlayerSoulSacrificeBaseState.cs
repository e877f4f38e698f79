/*
 * Base for soul-sacrifice states. One soul is removed from the inventory as soon as the state is
 * entered, and the SoulSacrifice animation plays on the first update. On the
 * ANIMATION_BEHAVIOR1_START notification, the subclass's SoulSacrificeEffect runs, then every
 * secret currently in the on-screen list is revealed.
 */
using ZenraRen;
using UnityEngine;
using Priterix;
using Priterix.Animation;
using Priterix.Inventory;
using Priterix.Loot;
using Priterix.Player;

public abstract class PlayerSoulSacrificeBaseState : State {

	protected PlayerBase mPlayer;

	#region implemented abstract members of state

	protected PlayerSoulSacrificeBaseState ()
	{
	}

	public override void InitializeState ()
	{
		base.InitializeState ();
		mPlayer = pGameObjectTransform.GetComponent<PlayerBase>();
	}
	
	protected override void Enter (int event_code, object sender, params object[] event_parameters)
	{
		// Unlike the interaction state, this spends the soul on entry, even if the animation never
		// reaches its effect point.
		InventoryComponent.sSingleton.RemoveItem(LootStaticDataContainer.sSingleton.pSoulInventoryAsset, 1);
	}
	
	protected override void BeforeFirstUpdate (int event_code, object sender, params object[] event_parameters)
	{
		mPlayer.pAnimation.Play("SoulSacrifice", FaceDirectionMode.None);
	}
	
	public override void CheckNotification (object sender, params object[] notification_parameters)
	{
		Priterix_NotificationsEnum notification = (Priterix_NotificationsEnum)(int)notification_parameters[0];
		if(notification == Priterix_NotificationsEnum.ANIMATION_BEHAVIOR1_START) {
			SoulSacrificeEffect();
			if(SecretComponent.levelSecretsOnScreenList.Count > 0) {
				for(int i = 0; i < SecretComponent.levelSecretsOnScreenList.Count; ++i) {
					SecretComponent.levelSecretsOnScreenList[i].RevealSecret();
				}
			}
		}
	}

	protected abstract void SoulSacrificeEffect ();
	#endregion
}
