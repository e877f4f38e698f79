/*
 * Maps each character-specific PlayerAbilityEnum value onto one of six shared AbilityEnum slots,
 * then turns a slot into a fixed analytics string. Four characters each supply one value per slot,
 * so a slot groups matching abilities across characters. Both methods throw
 * NotImplementedException for any value they do not list.
 */
using UnityEngine;
using System;

namespace Priterix.Player
{
public static class PlayerAbilityEnumExtensions
{
    public static AbilityEnum GetAbilityEnum(this PlayerAbilityEnum ability)
    {
        switch(ability)
        {
            // Each group lists exactly one Kevin, Linda, Lucy and John value; for example,
            // John_SheildDash resolves to Ability4 and Lucy_Roll to Ability3.
            case PlayerAbilityEnum.Kevin_Primary:
            case PlayerAbilityEnum.Linda_Primary: 
            case PlayerAbilityEnum.Lucy_Primary: 
            case PlayerAbilityEnum.John_Primary:
            return AbilityEnum.Ability0;

            case PlayerAbilityEnum.Kevin_FanOfKnives: 
            case PlayerAbilityEnum.Linda_Secondary: 
            case PlayerAbilityEnum.Lucy_Secondary: 
            case PlayerAbilityEnum.John_Secondary:
            return AbilityEnum.Ability1;

            case PlayerAbilityEnum.Kevin_Vanish:
            case PlayerAbilityEnum.Linda_Ability: 
            case PlayerAbilityEnum.Lucy_Ability: 
            case PlayerAbilityEnum.John_Shield:
            return AbilityEnum.Ability2;

            case PlayerAbilityEnum.Kevin_Roll: 
            case PlayerAbilityEnum.Linda_Roll: 
            case PlayerAbilityEnum.Lucy_Roll: 
            case PlayerAbilityEnum.John_Roll:
            return AbilityEnum.Ability3;

            case PlayerAbilityEnum.Kevin_Execute: 
            case PlayerAbilityEnum.Linda_FocusPrimary: 
            case PlayerAbilityEnum.Lucy_Ray: 
            case PlayerAbilityEnum.John_SheildDash:
            return AbilityEnum.Ability4;

            case PlayerAbilityEnum.Kevin_ShadowDance: 
            case PlayerAbilityEnum.Linda_RainOfArrow: 
            case PlayerAbilityEnum.Lucy_ArcaneBlast: 
            case PlayerAbilityEnum.John_ShieldSlam:
            return AbilityEnum.Ability5;

            // A new PlayerAbilityEnum member must be placed in one of the groups above, or every
            // call for it throws at run time.
            default: throw new NotImplementedException();
        }
    }

    public static string GetAnalyticsName(this AbilityEnum ability)
    {
        switch(ability)
        {
            // These strings equal the member names, but writing them out keeps the analytics
            // labels unchanged if the enum members are ever renamed.
            case AbilityEnum.Ability0: return "Ability0";
            case AbilityEnum.Ability1: return "Ability1";
            case AbilityEnum.Ability2: return "Ability2";
            case AbilityEnum.Ability3: return "Ability3";
            case AbilityEnum.Ability4: return "Ability4";
            case AbilityEnum.Ability5: return "Ability5";
            default: throw new NotImplementedException();
        }
    }
}
}
