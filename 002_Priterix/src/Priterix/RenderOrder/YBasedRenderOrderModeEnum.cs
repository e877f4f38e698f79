/*
 * Two modes, explicitly numbered: Home at 0 and Level at 10.
 */
namespace Priterix.RenderOrder
{
    public enum YBasedRenderOrderModeEnum
    {
        Home = 0,
        Level = 10
    }
}
