/*
 * Two states for a destructible part: Throwing at 0 and OnGround at 1.
 */
namespace Priterix.VFX.Destructible
{
    public enum DestructiblePartStateEnum
    {
        Throwing,
        OnGround
    }
}
