/*
 * Maps finish reasons to the strings sent to analytics.
 */
namespace Priterix.King
{
	public static class GameRunFinishReasonEnumExtensions
	{
		public static string GetAnalyticsName(this GameRunFinishReasonEnum reason)
		{
			// The analytics name is simply the enum member's name.
			return reason.ToString();
		}
	}
}
