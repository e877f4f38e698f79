/*
 * The sacrifice effect changes the player's energy by a factor read from the
 * JohnSoulSacrificeFillAmount stat at the moment it fires.
 */
using UnityEngine;
using Priterix.Rune;
using Priterix.Stat;

public class JohnSoulSacrificeState : PlayerSoulSacrificeBaseState
{
    protected override void SoulSacrificeEffect()
    {
        mPlayer.pPlayerEnergyComponent.ChangePlayerEnergyByFactor(mPlayer.pStatsComponent.FindStat(StatEnum.JohnSoulSacrificeFillAmount).GetValue());
    }
}
