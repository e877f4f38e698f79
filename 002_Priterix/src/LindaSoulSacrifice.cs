/*
 * Linda's soul sacrifice ability. The first update locks facing and plays the sacrifice animation
 * with no facing direction. When the animation signals the ability start, focus is filled by a
 * stat amount and one soul item is removed from the inventory. Exit unlocks facing.
 */
using UnityEngine;
using Valrarel;
using ZenraRen;
using Priterix;
using Priterix.Player;
using Priterix.Player.Input;

public class LindaSoulSacrifice : State
{
    private Linda mPlayer;

    public LindaSoulSacrifice() : base() { }

    public override void InitializeState()
    {
        base.InitializeState();
        mPlayer = pGameObjectTransform.GetComponent<Linda>();
    }

    protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
    {
        base.BeforeFirstUpdate(event_code, sender, event_parameters);

        mPlayer.mFaceFourDirectionComponent.Lock();
        mPlayer.pAnimation.Play("SoulSacrifice", FaceDirectionMode.None);
    }

    public override void CheckNotification(object sender, params object[] notification_parameters)
    {
        Priterix_NotificationsEnum notification_type = (Priterix_NotificationsEnum)(int)notification_parameters[0];

        if (notification_type == Priterix_NotificationsEnum.ANIMATION_Ablity_Start)
        {
            // The focus fill and the item removal both happen on the animation's start signal. If
            // the state is left before that signal, neither happens.
            mPlayer.GetComponent<FocusComponent>().FillFocus(mPlayer.getLindaSpecificStat(LindaStatsEnum.SoulSacrificeFocusFill).GetValue());
            Priterix.Inventory.InventoryComponent.sSingleton.RemoveItem(Priterix.Loot.LootStaticDataContainer.sSingleton.GetSoulInventoryAsset(), 1);
        }
    }

    protected override void Exit(int event_code, object sender, params object[] event_parameters)
    {   
        // This Unlock pairs with the Lock in BeforeFirstUpdate, so facing is released however the
        // state ends.
        mPlayer.mFaceFourDirectionComponent.Unlock();
    }
}
