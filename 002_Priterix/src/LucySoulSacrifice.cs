/*
 * Runs Lucy's soul sacrifice: facing is locked and the "SoulSacrifice" animation plays. On the
 * ANIMATION_BEHAVIOR1_START notification she is healed by a factor from her
 * SoulSacrificeHealAmount stat, and one soul item is removed from the inventory. Exit unlocks
 * facing.
 */
using ZenraRen;
using Valrarel.Data;
using UnityEngine;
using Priterix;
using Priterix.Animation;
using Priterix.Enemy;
using Priterix.Player;
using Priterix.Player.Input;

public class LucySoulSacrifice : ZenraRen.State
{
  Lucy mPlayer;

  public override void InitializeState()
  {
    base.InitializeState();
    mPlayer = pGameObjectTransform.GetComponent<Lucy>();
  }

  protected override void BeforeFirstUpdate ( int event_code, object sender, params object[] event_parameters )
  {
    base.BeforeFirstUpdate(event_code, sender, event_parameters);
    mPlayer.mFaceFourDirectionComponent.Lock();
    mPlayer.pAnimation.Play("SoulSacrifice", FaceDirectionMode.None);
  }
  
  public override void CheckNotification(object sender, params object[] notification_parameters)
  {
    // The first notification parameter must be the notification enum value.
    Priterix_NotificationsEnum notification = (Priterix_NotificationsEnum)notification_parameters[0];

    // The heal and the item removal happen on each arrival of this notification, so every arrival
    // costs one soul.
    if (notification == Priterix_NotificationsEnum.ANIMATION_BEHAVIOR1_START)
    {
      // Heal
      mPlayer.GetComponent<Priterix.HealthComponent>().ChangePointByFactor(mPlayer.getLucySpecificStat(LucyStatsEnum.SoulSacrificeHealAmount).GetValue());

      // Secundi remove
      Priterix.Inventory.InventoryComponent.sSingleton.RemoveItem(Priterix.Loot.LootStaticDataContainer.sSingleton.GetSoulInventoryAsset(), 1);
    }
  }

  protected override void Exit(int event_code, object sender, params object[] event_parameters)
  {
    mPlayer.mFaceFourDirectionComponent.Unlock();
  }
}
