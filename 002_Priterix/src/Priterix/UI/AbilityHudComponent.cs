/*
 * Draws one ability slot of the HUD. Each frame it reads the slot's AbilityDataPackage, cuts the
 * icon's shader height by cooldown progress, and tints the icon grey while it charges or while
 * energy is short. Initialize caches the player's energy component and hides the slot. SetAbility
 * then shows it, and Update needs that package to be set.
 */
using UnityEngine;
using UnityEngine.UI;
using Priterix.Rune;
using Priterix.Player;
using Priterix.DivineRelic;

namespace Priterix.UI{
public class AbilityHudComponent : MonoBehaviour{
    [SerializeField]private float upperHeight;
    [SerializeField]private float lowerHeight;

    [SerializeField]private Animator animator_;
    [SerializeField]private Image image_;
    [SerializeField]private Image rune_icon_;
    [SerializeField]private Image cooldown_finish_effect_;

    const string kNoFinishEffectAnimation = "Cooldown finish - normal animation";
    const string kFinishEffectAnimation = "Cooldown finish - active animation";
	
    private PlayerEnergyComponent energy_component_;
    private AbilityDataPackage ability_package_;
    private bool show_effect_; 

    private Color usable_tint_ = new Color(1f, 1f, 1f, 1f);
    /// <summary>
    /// About 0.69 on each channel, alpha included, which gives a dimmed, partly transparent tint.
    /// </summary>
    private Color charging_tint_ = new Color(0xaf/(float)0xff, 0xaf/(float)0xff, 0xaf/(float)0xff, 0xaf/(float)0xff);

    private void Awake(){
        // Copies the material so the _CutHeight set on it affects this slot only, not every image
        // sharing the original.
        image_.material = new Material(image_.material);
    }

    public void Initialize(PlayerBase player){
        energy_component_ = player.pPlayerEnergyComponent;
        DisableAbility();
    }

    public void DisableAbility(){
        gameObject.SetActive(false);
    }

    public void FinalizeForPool(PlayerBase player){
        DisableAbility();
    }

    public void SetAbility(AbilityDataPackage ability_package){
        gameObject.SetActive(true);
        ability_package_ = ability_package;
        cooldown_finish_effect_.color = ability_package_.finish_effect_color_;
        RefreshImage();
    }

    public void SetRuneIcon(RuneComponentBase rune){
        if (rune == null)
        {
            rune_icon_.enabled = false;
        } else
        {
            rune_icon_.enabled = true;
            rune_icon_.sprite = rune.pIcon;
        }
    }

	public void RefreshImage(){
        image_.sprite = ability_package_.IsLocked() ? ability_package_.locked_icon_ : ability_package_.icon;
	} 
	
    private void Update(){
        UpdateCooldown();
    }

    private void UpdateCooldown(){
        var ratio = ability_package_.GetCooldownClamped();
        if (ratio < 1f){
            // Cut height moves from lowerHeight toward upperHeight: with heights 0 and 1, a ratio
            // of 0.25 gives 0.25.
            image_.material.SetFloat("_CutHeight", Mathf.Lerp(lowerHeight, upperHeight, ratio));
            image_.color = charging_tint_;
            show_effect_ = true;
        }
        else{
            // show_effect_ is set while charging, so the finish effect is turned on once, on the
            // first ready frame.
            if (show_effect_) ShowCooldownEffect();
            show_effect_ = false;      
            image_.material.SetFloat("_CutHeight", upperHeight);
            // A ready ability still stays grey if its energy cost exceeds the current energy.
            if (ability_package_.GetEnergyCost() <= energy_component_.pCurrentEnergy){
                image_.color = usable_tint_;
            }else{
                image_.color = charging_tint_;
            }
        }
    }

    private void ShowCooldownEffect(){
        cooldown_finish_effect_.gameObject.SetActive(true);
    }
}
}
