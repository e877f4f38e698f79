/*
 * Holds one ability's HUD data and its cooldown state: ResetStartTime stamps the player clock, and
 * GetCooldownClamped turns the time elapsed since then into progress from 0 to 1.
 */
using System;
using Valrarel.Data;
using UnityEngine;
using Priterix.Player;
namespace Priterix.UI{
[Serializable]
public class AbilityDataPackage{
    public string display_name_ = "ability name placeholder";
    public string controlMap_text_ = "control text placeholder";
    public PlayerAbilityTypeEnum ability_type_;
    public Sprite icon;
    public Sprite locked_icon_;
    public StatNodeReference cooldown_duration_;
    public StatNodeReference energy_cost_;
    [HideInInspector]
    public PlayerLevelStat player_level_stat_;
    public StatNodeReference ability_level_stat_;
    public Color finish_effect_color_ = Color.white;

    /// <summary>
    /// Starts in the past so the ability reads as ready before its first use: at time 0 with a
    /// cooldown of 10, (0 + 50) / 10 = 5, which clamps to 1.
    /// </summary>
    private float start_time_ = -50;

    public Priterix_EventsEnum hfsm_start_event_;
    public Priterix_EventsEnum hfsm_finish_event_;
    
    public void ResetStartTime(){
        start_time_ = Time.pPlayer.pTime;
    }

    public float GetCooldownClamped(){
        return Mathf.Clamp01((Time.pPlayer.pTime - start_time_) / cooldown_duration_.GetValue());
	}

    public float GetEnergyCost(){
	    return energy_cost_.GetValue();
	}

    public bool IsLocked(){
        return ability_level_stat_.GetValue() == 0;
    }
}
}
