/*
 * Shows the player's single usable divine relic slot. The container's added event sets the relic.
 * Update cuts and tints its icon by cooldown progress and shows the use icon when the relic is
 * ready. The relic's drop event clears the slot and its subscriptions.
 */
using UnityEngine;
using Priterix.DivineRelic;
using UnityEngine.UI;
using Priterix.Player;

namespace Priterix.UI{
public class UsableDivineRelicHUDComponent : MonoBehaviour{
    public UsableDivineRelicBase pDivineRelic{ get; private set; }

    [SerializeField]private float upperHeight;
    [SerializeField]private float lowerHeight;

    [SerializeField]private Image image_;
    [SerializeField]private Image use_icon_;
    [SerializeField]private Image cooldown_finish_effect_;

    private bool show_effect_;

    private Color usable_tint_ = new Color(1f, 1f, 1f, 1f);
    private Color charging_tint_ = new Color(0xaf / (float)0xff, 0xaf / (float)0xff, 0xaf / (float)0xff, 0xaf / (float)0xff);

    public void Initialize(PlayerBase player){
        player.pDivineRelicContainer.OnUsableDivineRelicAdded += DivineRelicContainerComponent_OnUsableDivineRelicAdded;
        // Starts empty, with the icon hidden.
        SetDivineRelic(null);
    }
    public void FinalizeForPool(PlayerBase player){
        player.pDivineRelicContainer.OnUsableDivineRelicAdded -= DivineRelicContainerComponent_OnUsableDivineRelicAdded;
        // Releasing a held relic through the drop handler removes both relic subscriptions.
        if (pDivineRelic != null) Divine_relic_OnDroped(pDivineRelic);
    }

    void DivineRelicContainerComponent_OnUsableDivineRelicAdded(UsableDivineRelicBase divine_relic){
        SetDivineRelic(divine_relic);
    }

    /// <summary>
    /// A null relic hides the icon and leaves Update doing nothing; a relic gets use and drop
    /// handlers.
    /// </summary>
    public void SetDivineRelic(UsableDivineRelicBase divine_relic){
        pDivineRelic = divine_relic;
        if (pDivineRelic == null){
            image_.sprite = null;
            image_.enabled = false;
        }else{
            image_.sprite = divine_relic.pHUDIcon;
            image_.enabled = true;
            divine_relic.OnUseStarted += Divine_relic_OnUseStarted;
            divine_relic.OnDroped += Divine_relic_OnDroped;
        }
    }

    private void Update(){
        Divine_Relic_UpdateCooldown();
    }

    private void Divine_Relic_UpdateCooldown(){
        if (pDivineRelic != null){
            // Same cut-height rule as the ability slots: with heights 0 and 1, progress 0.4 gives
            // 0.4, and the use icon stays hidden until progress reaches 1.
            if (pDivineRelic.pRelativeCooldownPassed < 1f){
                use_icon_.gameObject.SetActive(false);
                image_.material.SetFloat("_CutHeight", Mathf.Lerp(lowerHeight, upperHeight, pDivineRelic.pRelativeCooldownPassed));
                image_.color = charging_tint_;
                show_effect_ = true;
            }else{
                // The finish effect turns on once, on the first ready frame after charging.
                if (show_effect_) ShowCooldownEffect();
                show_effect_ = false;
                use_icon_.gameObject.SetActive(true);
                image_.material.SetFloat("_CutHeight", upperHeight);
                image_.color = usable_tint_;
            }
        }
    }

    private void ShowCooldownEffect(){
        cooldown_finish_effect_.gameObject.SetActive(true);
    }

    void Divine_relic_OnDroped(UsableDivineRelicBase divine_relic)
    {
        // Unsubscribes before clearing, since after SetDivineRelic(null) there is no held relic to
        // unsubscribe from.
        divine_relic.OnDroped -= Divine_relic_OnDroped;
        divine_relic.OnUseStarted -= Divine_relic_OnUseStarted;
        SetDivineRelic(null);
    }

    void Divine_relic_OnUseStarted(UsableDivineRelicBase divine_relic)
    {
        
    }
}
}
