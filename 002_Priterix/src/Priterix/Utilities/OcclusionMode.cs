/*
 * Two roles, implicitly numbered: Occluder at 0 and Occludee at 1.
 */
namespace Priterix.Utilities
{
    public enum OcclusionMode
    {
        Occluder,
        Occludee
    }
}
