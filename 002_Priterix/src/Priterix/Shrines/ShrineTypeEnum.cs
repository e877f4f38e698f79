/*
 * Nine shrine kinds, explicitly numbered 0 through 8 in declaration order, so each value matches
 * its position.
 */
namespace Priterix.Shrines
{
    public enum ShrineTypeEnum
    {
        ArmorUp = 0,
        CriticalChanceUp = 1,
        DamagePulse = 2,
        ExplosionPulse = 3,
        InstantHeal = 4,
        LuckUp = 5,
        MovementSpeedUp = 6,
        ResourceRegen = 7,
        XPMultiplier = 8
    }
}
