/*
 * DamageOwnerCategoryEnum helpers: the name the analytics report a damage owner category under.
 */
namespace Priterix.Effect
{
	public static class DamageOwnerCategoryEnumExtensions
	{
		#region Methods
		public static string GetAnalyticsName(this DamageOwnerCategoryEnum category)
		{
			return category.ToString();
		}
		#endregion
	}
}
