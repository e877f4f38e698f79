/*
 * Maps a light priority to the per-priority values the lighting code needs: the enum's integer
 * value as an index, a property name prefix, and the maximum count from the
 * LightingManagerComponent constants. Only Important is matched explicitly; every other value
 * falls back to the not-important prefix and count.
 */
namespace Priterix.Lighting
{
    public static class ValrarelLightRelatedExtensions
	{
        public static int GetPriorityIndex(this ValrarelLightPriorityModeEnum priority)
        {
            return (int)priority;
        }

        public static string GetPriorityPropertyName(this ValrarelLightPriorityModeEnum priority)
        {
            switch (priority)
            {
                case ValrarelLightPriorityModeEnum.Important:
                    return "important_";

                default:
                    return "not_important_";
            }
        }

        public static int GetPriorityMaxCount(this ValrarelLightPriorityModeEnum priority)
        {
            switch (priority)
            {
                case ValrarelLightPriorityModeEnum.Important:
                    return LightingManagerComponent.kImportantLightMaxCount;

                default:
                    return LightingManagerComponent.kNotImportantLightMaxCount;
            }
        }
    }
}
