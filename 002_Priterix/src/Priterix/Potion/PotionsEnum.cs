/*
 * Names the potion kinds, numbered implicitly from 0 to 5 in order.
 */
namespace Priterix.Potion
{
    public enum PotionsEnum
    {
        HealthUp,
        DamageUp,
        AttackSpeedUp,
        Antidote,
        StaminaRegenrationSpeedUp,
        PhysicalDamageReduction
    }
}
